/*
 * Deletes the guest book entry named by the Id query value in two steps: a signed-in user's first
 * GET only renders the confirmation form, and the postback from it does the delete. Anonymous
 * visitors are sent to sign-in with this URL as ReturnUrl.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using Pages = WebHelper.Pages;

namespace Web.Admin
{
    public partial class Delete : System.Web.UI.Page
    {
        private Guid Id
        {
            get
            {
                return Pages.Request.GetQueryGuid("Id");
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!User.Identity.IsAuthenticated)
            {
                Response.Redirect("..\\SignIn.aspx?ReturnUrl=" + Pages.Request.GetUrl());
            }
            else if (!IsPostBack)
            {
                //先显示确认；视图状态记下本次登录，点击btnDelete回发时核对，防止跨站伪造的删除请求
                ViewState["SignIn"] = ((FormsIdentity)User.Identity).Ticket.IssueDate.Ticks;
            }
            else if (Equals(ViewState["SignIn"], ((FormsIdentity)User.Identity).Ticket.IssueDate.Ticks))
            {
                if (Id != Guid.Empty)
                {
                    new BLL.GuestBook().Delete(Id);
                }
                // This branch runs only when the ticks match; an empty Id skips the delete but
                // still redirects to the list.
                Response.Redirect("..\\Default.aspx");
            }
        }
    }
}
