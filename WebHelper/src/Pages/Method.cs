/*
 * Static helpers that inject markup into an ASP.NET page: a stylesheet link or an inline script
 * appended to the page's server-side head, and client-side click script attached to a button
 * control. Each helper edits the control tree directly, so it has to run before the page renders.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace WebHelper.Pages
{
    public class Method
    {
        /// <summary>
        /// 向Page对象添加CSS样式表文件
        /// </summary>
        /// <param name="page">Page对象</param>
        /// <param name="cssPath">CSS样式表文件路径</param>
        public static void AddStyleSheet(Page page, string cssPath)
        {
            //创建CSS样式表链接
            HtmlLink cssLink = new HtmlLink();
            cssLink.Href = cssPath;
            // The rel and type attributes go through the Attributes collection, so they render
            // exactly as given next to the Href.
            cssLink.Attributes["rel"] = "stylesheet";
            cssLink.Attributes["type"] = "text/css";
            //将样式表链接添加到header控件中。
            page.Header.Controls.Add(cssLink);
        }
        public static void AddJs(Page page, string jscode) 
        {
            //创建脚本控件并添加到header控件中。
            HtmlGenericControl js = new HtmlGenericControl("script");
            js.Attributes["type"] = "text/javascript";
            // InnerHtml is written without encoding, so jscode is emitted verbatim between the
            // script tags.
            js.InnerHtml = jscode;
            page.Header.Controls.Add(js);
        }

        /// <summary>
        /// 向按钮对象添加JS脚本
        /// </summary>
        /// <param name="objBtn">按钮对象</param>
        /// <param name="strScript">JS代码</param>
        public static void AddJsForBtn(IButtonControl objBtn,string strScript)
        {
            WebControl btn = objBtn as WebControl;
            // Only these exact wrapper texts are removed, including the single quotes and the
            // space after the opening tag; "<script language='javascript'> alert(1)</script>"
            // becomes "alert(1)", while any other spelling of the opening tag stays in the
            // attribute.
            strScript = strScript.Replace("<script language='javascript'> ", string.Empty);
            strScript = strScript.Replace("</script>", string.Empty);
            btn.Attributes.Add("onClick", strScript);
        }

        /// <summary>
        /// 获取用户自定义区域值
        /// </summary>
        /// <param name="ArearID">区域ID</param>
        /// <returns>区域值</returns>
        public static string GetUserPlace(int ArearID)
        {
            return null;
        }

      
    }

}
