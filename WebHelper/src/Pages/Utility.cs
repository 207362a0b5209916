/*
 * Holds the site's host names, all built from one main domain, and renders a hint box that
 * replaces the current page's output. Each shorter ShowHint overload fills in defaults for what it
 * leaves out and calls the next longer one, down to the eight-argument version. That version
 * clears the controls of the current Page, builds the box as an HTML string with every
 * caller-supplied text HTML-encoded, and writes it to the response. Null title, message or button
 * text falls back to fixed built-in texts.
 */
using System.Web;

namespace WebHelper.Pages
{
    /// <summary>
    /// 资源工具类
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// Static fields are set up in textual order, so MainDomain must stay above the derived
        /// host names. Assigning MainDomain later does not rebuild them or Cookie.DomainStr.
        /// </summary>
        public static string MainDomain = "site.example";
        public static string UserDomain = "user." + MainDomain;
        public static string BbsDomain = "bbs." + MainDomain;
        public static string AdminDomain = "admin." + MainDomain;
        public static string HelpDomain = "help." + MainDomain;
        public static string BlogDomain = "blog." + MainDomain;
        public static string WwwDomain = "www." + MainDomain;
        public static string VideoDomain = "video." + MainDomain;
        public static string FilesDomain = "files." + MainDomain;
        public static string PhotoDomain = "photo." + MainDomain;
        public static string GroupDomain = "group." + MainDomain;
        public static string VideoFilesDomain = "videofiles." + MainDomain;
        public static string PhotoFilesDomain = "photofiles." + MainDomain;
        public static string UploadDomain = "upload." + MainDomain;
        public static string ActionDomain = "action." + MainDomain;

        /// <summary>
        /// 给定返回文本和返回首页选项
        /// </summary>
        /// <param name="hintCode">提示文本</param>
        public static void ShowHint(string hintCode)
        {
            // Defaults: the standard title, a return link that goes back in browser history, the
            // default button text, and a link to the home page.
            ShowHint(null, hintCode, true, null, null, true);
        }
        /// <summary>
        /// 给定返回文本和返回首页选项
        /// </summary>
        /// <param name="hintCode">提示文本</param>
        /// <param name="showReturn">是否显示返回</param>
        /// <param name="ShowReturnIndex">是否显示返回首页</param>
        public static void ShowHint(string hintCode, bool showReturn, bool ShowReturnIndex)
        {
            ShowHint(null, hintCode, showReturn, null, null, ShowReturnIndex);
        }
        /// <summary>
        /// 给定返回文本和返回首页选项
        /// </summary>
        /// <param name="hintCode">提示文本</param>
        /// <param name="RedirectUrl">返回地址</param>
        public static void ShowHint(string hintCode, string RedirectUrl)
        {
            // A redirect target is given, so the return link goes there and the home page link is
            // left out.
            ShowHint(null, hintCode, true, null, RedirectUrl, false);
        }
        /// <summary>
        /// 给定返回文本和返回首页选项
        /// </summary>
        /// <param name="hintCode">提示文本</param>
        /// <param name="showReturn">是否显示返回</param>
        /// <param name="RedirectUrl">返回地址</param>
        /// <param name="showReturnIndex">是否显示返回首页</param>
        public static void ShowHint(string hintCode, bool showReturn, string RedirectUrl, bool showReturnIndex)
        {
            ShowHint(null, hintCode, showReturn, null, RedirectUrl, showReturnIndex);
        }
        /// <summary>
        /// 给定返回文本和返回首页选项
        /// </summary>
        /// <param name="hintTitle">提示标题</param>
        /// <param name="hintCode">提示文本</param>
        /// <param name="showReturn">是否显示返回</param>
        /// <param name="RedirectUrl">返回地址</param>
        /// <param name="showReturnIndex">是否显示返回首页</param>
        public static void ShowHint(string hintTitle, string hintCode, bool showReturn, string RedirectUrl, bool showReturnIndex)
        {
            ShowHint(hintTitle, hintCode, showReturn, null, RedirectUrl, showReturnIndex);
        }
        /// <summary>
        /// 给定返回文本和返回首页选项
        /// </summary>
        /// <param name="hintTitle">提示标题</param>
        /// <param name="hintCode">提示文本</param>
        /// <param name="showReturn">是否显示返回</param>
        /// <param name="btnReturnText">返回按钮文本</param>
        /// <param name="RedirectUrl">返回地址</param>
        /// <param name="showReturnIndex">是否显示返回首页</param>
        public static void ShowHint(string hintTitle, string hintCode, bool showReturn, string btnReturnText, string RedirectUrl, bool showReturnIndex)
        {
            // Supplies the fixed header and border colours used by every shorter overload.
            ShowHint(hintTitle, hintCode, showReturn, btnReturnText, RedirectUrl, showReturnIndex, "#71CAFF", "#AEE0F9");
        }
        /// <summary>
        /// 给定返回文本和返回首页选项
        /// </summary>
        /// <param name="hintTitle">提示标题</param>
        /// <param name="hintCode">提示文本</param>
        /// <param name="showReturn">是否显示返回</param>
        /// <param name="btnReturnText">返回按钮文本</param>
        /// <param name="RedirectUrl">返回地址</param>
        /// <param name="showReturnIndex">是否显示返回首页</param>
        /// <param name="topColor">提示框上部颜色</param>
        /// <param name="buttomColor">提示框下部颜色</param>
        public static void ShowHint(string hintTitle, string hintCode, bool showReturn, string btnReturnText, string RedirectUrl, bool showReturnIndex, string topColor, string buttomColor)
        {
            (HttpContext.Current.Handler as System.Web.UI.Page).Controls.Clear();

            // The handler is cast with as, so if the current handler is not a Page, the
            // Controls.Clear call above throws a NullReferenceException before any markup is
            // built.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("<table id='main' style='width: 100%; text-align: center; vertical-align: middle; font-size: 9pt;'><tr><td>");
            // Both colours are encoded before being concatenated into style attributes, just like
            // the texts below.
            buttomColor = HttpUtility.HtmlEncode(buttomColor);
            topColor = HttpUtility.HtmlEncode(topColor);
            // The bottom colour draws all four borders of the box and also fills its footer bar.
            sb.Append("<div style='width: 380px; height: 140px; border-right: "+buttomColor+" 1px double;");
            sb.Append("border-top: "+ buttomColor +" 1px double; border-left: "+ buttomColor +" 1px double; border-bottom: "+ buttomColor +" 1px double;'>");
            sb.Append("<div style='background-color: "+ topColor +"; height: 25px; text-align: left; line-height: 25px;");
            sb.Append("color: #fff; padding-left: 4px;'>");
            // Only null selects the default title; an empty string renders an empty header bar.
            if (hintTitle == null) sb.Append("系统提示"); else sb.Append(HttpUtility.HtmlEncode(hintTitle));
            sb.Append("</div>");
            sb.Append("<div style='height: 90px; padding: 10px; color: Red;'>");
            if (hintCode == null) sb.Append("出错啦！"); else sb.Append(HttpUtility.HtmlEncode(hintCode));
            sb.Append("</div>");
            sb.Append("<div style='background-color: "+ buttomColor +"; height: 25px; line-height: 25px;'>");
            sb.Append("<a href='");
            // When showReturn is false, the return link is still rendered with its button text but
            // has an empty href.
            if (showReturn)
            {
                // A null RedirectUrl makes the link go one step back in browser history; a given
                // URL is HTML-encoded into the attribute.
                if (RedirectUrl == null) sb.Append("javascript:history.go(-1);"); else sb.Append(HttpUtility.HtmlEncode(RedirectUrl));
            }
            sb.Append("' style='color: #fff; text-decoration: none;'>");
            if (btnReturnText == null) sb.Append("返回"); else sb.Append(HttpUtility.HtmlEncode(btnReturnText));
            sb.Append("</a>");
            // The home page link always points to the root of the current host.
            if (showReturnIndex) sb.Append(" <a href='/' style='color: #fff; text-decoration: none;'>返回首页</a>");
            sb.Append("</div>");
            sb.Append("</div>");
            sb.Append("</td></tr></table>");
            sb.Append("<script type='text/javascript'>");
            sb.Append("a=document.getElementById('main');");
            // Sets the table's height from the body height minus 30 once the script runs, so the
            // box sits roughly in the vertical middle of the window.
            sb.Append("a.style.height=document.body.clientHeight-30;");
            sb.Append("</script>");
            // Response.End is not called here. The page goes on through its lifecycle, but with
            // its controls cleared, this markup is the main content it renders.
            HttpContext.Current.Response.Write(sb.ToString());
        }

    }
}
