/*
 * Lists all guest book entries in a repeater and adds a new entry from the posted name and
 * message. Binding happens only on the first GET; after that the repeater keeps its items through
 * view state.
 */
using System;
namespace Web
{
    public partial class _Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Bind();
            }
        }

        /// <summary>
        /// dataBinding the repeater
        /// </summary>
        private void Bind()
        {
            rptGuestBook.DataSource = new BLL.GuestBook().GetAllGuestBook();
            rptGuestBook.DataBind();
        }

        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPost_Click(object sender, EventArgs e)
        {
            LTS.GuestBook guestBook = new LTS.GuestBook();
            guestBook.PostTime = DateTime.Now;
            guestBook.Id = Guid.NewGuid();
            guestBook.Message = txtMessage.Text.Trim();
            guestBook.UserName = txtUserName.Text.Trim();
            new BLL.GuestBook().Add(guestBook);

            // Rebinding is needed here: without it the repeater replays its view-state items and
            // the new entry stays hidden.
            Bind();
        }
    }
}
