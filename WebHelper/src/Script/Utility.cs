/*
 * Produces JavaScript as strings for Web Forms pages: full script blocks, javascript: URLs, or
 * bare statements for inline handlers. Alert and Confirm have two modes. Server adds a script
 * block that runs on window.onload to the current Page's controls and returns null. Client returns
 * a javascript: string for the caller to place. Both call functions named Alert and Confirm that
 * the page's own script must define, since JavaScript names are case-sensitive and these are not
 * the built-in alert and confirm.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebHelper.Script
{
    /// <summary>
    ///JavaScript脚本类
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// 将Script脚本注入WEB界面
        /// </summary>
        /// <param name="Script">脚本内容</param>
        /// <returns></returns>
        public static string AddScript(string Script)
        {
            // Callers pass complete JavaScript; the text is inserted between the tags as given.
            return "<script type='text/javascript'>" + Script + "</script>";
        }
        /// <summary>
        /// 转向页面
        /// </summary>
        /// <param name="URL"></param>
        /// <returns></returns>
        public static string GotoUrl(string URL)
        {
            return AddScript("this.location.href='" + URL + "'");
        }       
        /// <summary>
        /// 显示消息框
        /// </summary>
        /// <param name="Message"></param>
        public static string Alert(string Message, AlertType alerttype)
        {
            switch (alerttype)
            {
                case AlertType.Server:
                    // Server mode needs the current handler to be a Page; the literal is appended
                    // to the end of its control collection.
                    System.Web.UI.Page myPage = (System.Web.UI.Page)HttpContext.Current.Handler;
                    Literal myLiteral = new Literal();
                    // The message is escaped for a JavaScript string literal, and the second Alert
                    // argument is empty; each server-side call assigns window.onload, so if
                    // several run on one page only the last assigned handler fires.
                    myLiteral.Text = AddScript("<!--\nwindow.onload=function(){\n\tAlert('" + HttpUtility.JavaScriptStringEncode(Message) + "','');\n}\n//-->");
                    myPage.Controls.Add(myLiteral);
                     break;
                case AlertType.Client:
                    // Client mode returns a javascript: URL, e.g. for an href, and adds nothing to
                    // the page.
                    return "javascript:Alert('" + HttpUtility.JavaScriptStringEncode(Message) + "','');";
                default:
                    ;
                    break;
            }
            // Reached after Server mode and for unknown values, so the caller gets null.
            return null;
        }
        /// <summary>
        /// 显示消息框
        /// </summary>
        /// <param name="Message"></param>
        public static string Alert(string Message, AlertType alerttype,string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                // The keyword 'back', in any case and with surrounding spaces, is replaced by a
                // history.back(1) call, which becomes the second Alert argument.
                if (url.Trim().ToLower() == "back")
                    url="history.back(1)";
            }            
            switch (alerttype)
            {
                case AlertType.Server:
                    System.Web.UI.Page myPage = (System.Web.UI.Page)HttpContext.Current.Handler;
                    Literal myLiteral = new Literal();
                    myLiteral.Text = AddScript("<!--\nwindow.onload=function(){\n\tAlert('" + HttpUtility.JavaScriptStringEncode(Message) + "','"+url+"');\n}\n//-->");
                    myPage.Controls.Add(myLiteral);
                    break;
                case AlertType.Client:
                    return "javascript:Alert('" + HttpUtility.JavaScriptStringEncode(Message) +"','"+url+ "');";
                default:
                    ;
                    break;
            }            
            return null;
        }
        /// <summary>
        /// 显示消息框,默认为客户端调用
        /// </summary>
        public static string Alert(string Message)
        {
            return Alert(Message, AlertType.Client);
        }
        /// <summary>
        /// 确定取消消息框
        /// </summary>
        /// <param name="Message"></param>
        public static string Confirm(string Message, AlertType alerttype)
        {
            switch (alerttype)
            {
                case AlertType.Server:
                    System.Web.UI.Page myPage = (System.Web.UI.Page)HttpContext.Current.Handler;
                    Literal myLiteral = new Literal();
                    // document.all is passed as the second Confirm argument.
                    myLiteral.Text = AddScript("<!--\nwindow.onload=function(){\n\tConfirm('" + HttpUtility.JavaScriptStringEncode(Message) + "',document.all);\n}\n//-->");
                    myPage.Controls.Add(myLiteral);
                    break;
                case AlertType.Client:
                    return "javascript:return Confirm('" + HttpUtility.JavaScriptStringEncode(Message) + "');";
                default:
                    ;
                    break;
            }
            return null;
        }
        /// <summary>
        /// 确定取消消息框,默认为客户端调用
        /// </summary>
        /// <param name="Message"></param>
        public static string Confirm(string Message)
        {
            return Confirm(Message, AlertType.Client);
        }

        /// <summary>
        ///  关闭浏览器
        /// </summary>
        /// <returns></returns>
        public static string CloseWeb()
        {
            return AddScript("window.close();");
        }        
        /// <summary>
        /// 将网站添加到浏览器收藏夹中
        /// </summary>
        /// <param name="URL"></param>
        /// <param name="Title"></param>
        /// <returns></returns>
        public static string AddFavorite(string URL, string Title)
        {
            return AddScript("window.external.addfavorite('" + URL + "','" + Title + "');");
        }
        /// <summary>
        /// 设为首页
        /// </summary>
        /// <param name="URL"></param>
        /// <returns></returns>
        public static string SetHomePage(string URL)
        {
            // No script tags: the text is a statement list for an inline event handler on an
            // element, where this refers to that element.
            return "this.style.behavior='url(#default#homepage)';this.sethomepage('" + URL + "')";
        }
        /// <summary>
        ///改变地址
        /// </summary>
        public static string GotoURL(string URL)
        {
            // Same redirect as GotoUrl, but assigns location directly and emits a script tag
            // without a type attribute.
            return "<script>location='" + URL + "';</script>";
        }
        /// <summary>
        ///  Alert类型枚举
        /// </summary>
        public enum AlertType
        {
            /// <summary>
            /// 服务器端注入
            /// </summary>
            Server,
            /// <summary>
            /// 客户端
            /// </summary>
            Client
        }
    }
}
