/*
 * Shows one guest book message to a signed-in user and saves their reply to it. Page_Load checks
 * Id before authentication, so an empty Id redirects even anonymous visitors. It then looks the
 * entry up and HTML-encodes its message into labMessage. A reply click reloads the entry by Id,
 * sets IsReplied and Reply, and saves it through Update.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using Pages = WebHelper.Pages;


namespace Web.Admin
{
    public partial class Reply : System.Web.UI.Page
    {
        protected Guid Id
        {
            get
            {
                return Pages.Request.GetQueryGuid("Id");
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Id == Guid.Empty)
            {
                Response.Redirect("..\\Default.aspx");
                return;
            }

            if (!User.Identity.IsAuthenticated)
            {
                Response.Redirect("..\\SignIn.aspx?ReturnUrl=" + Pages.Request.GetUrl());
            }
            else
            {
                labUserName.Text = User.Identity.Name;

                // This runs on postbacks too, so a reply click first re-checks that the entry
                // exists; SingleOrDefault gives null for no match and throws if two entries share
                // the Id.
                LTS.GuestBook guestBook = new BLL.GuestBook().GetAllGuestBook().SingleOrDefault(g => g.Id == Id);
                if (guestBook == null)
                {
                    Response.Redirect("..\\Default.aspx");
                    return;
                }
                // A Literal writes its Text unencoded by default, so encoding keeps stored message
                // text from becoming markup.
                labMessage.Text = HttpUtility.HtmlEncode(guestBook.Message);
            }
        }

        protected void btnReply_Click(object sender, EventArgs e)
        {
            LTS.GuestBook guestBook = new BLL.GuestBook().GetGuestBook(Id);
            //更改IsReplied字段为true
            guestBook.IsReplied = true;
            // Trim drops surrounding whitespace; an empty box still marks the entry replied, with
            // an empty reply.
            guestBook.Reply = txtReply.Text.Trim();
            new BLL.GuestBook().Update(guestBook);
            Response.Redirect("..\\Default.aspx");
        }

        protected void btnSignOut_Click(object sender, EventArgs e)
        {
            FormsAuthentication.SignOut();
            Response.Redirect("..\\Default.aspx");
        }
    }
}
