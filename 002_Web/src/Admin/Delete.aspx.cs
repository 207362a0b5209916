using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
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
            else
            {
                if (Id != Guid.Empty)
                {
                    new BLL.GuestBook().Delete(Id);
                }
                Response.Redirect("..\\Default.aspx");
            }
        }
    }
}
