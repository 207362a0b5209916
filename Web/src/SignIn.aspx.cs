/*
 * Signs in the one administrator set in appSettings (UserName, Pwd) with forms authentication.
 * Input is trimmed; the user name is compared case-insensitively and the password exactly. On
 * success the cookie lasts a year, and ReturnUrl is followed only when IsLocalUrl accepts it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Configuration;
using Pages = WebHelper.Pages;

namespace Web
{
    public partial class SignIn : System.Web.UI.Page
    {
        private string ReturnUrl
        {
            get
            {
                return Pages.Request.GetString("ReturnUrl");
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (User.Identity.IsAuthenticated)
            {
                Response.Redirect("Default.aspx");
            }
        }

        protected void btnSignIn_Click(object sender, EventArgs e)
        {
            //get the userName and password from web.config
            string username = ConfigurationManager.AppSettings["UserName"];
            string password = ConfigurationManager.AppSettings["Pwd"];

            if (txtUserName.Text.Trim().ToLower() == username.ToLower() && txtPwd.Text.Trim() == password)
            {
                // Every successful login gets the fixed name siteadmin, whatever user name was
                // typed.
                FormsAuthentication.SetAuthCookie("siteadmin", true);

                HttpCookie ck = HttpContext.Current.Response.Cookies[FormsAuthentication.FormsCookieName];
                //永久保存   
                ck.Expires = DateTime.Now.AddYears(1);

                if (ReturnUrl != null && IsLocalUrl(ReturnUrl))
                {
                    Response.Redirect(ReturnUrl);
                }
                else
                {
                    Response.Redirect("Default.aspx");
                }
            }
            else
            {
                labTips.Text = "登录失败，请重试";
            }
        }

        private bool IsLocalUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }
            // s is the URL with whitespace and control characters removed, so the prefix checks
            // still see "//" in input like "/\t/host".
            string s = new string(url.Where(c => !char.IsWhiteSpace(c) && !char.IsControl(c)).ToArray());
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Relative, out uri))
            {
                // Relative URLs starting with //, /\ or \ point browsers at another host and are
                // rejected, as is any colon; "/Admin/Reply.aspx?Id=..." passes.
                return !s.StartsWith("//") && !s.StartsWith("/\\") && !s.StartsWith("\\") && !s.Contains(":");
            }
            if (Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                // Absolute URLs pass only as http or https on this request's own host.
                return (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                    && string.Equals(uri.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }
    }
}
