/*
 * End-to-end checks of the running guest book site through Browser sessions. xUnit builds one Site
 * for the whole class, so every test sees messages left by the others. Tests therefore make their
 * texts unique with the port or a fresh Guid and search for those. SignedIn and PostMessage are
 * the two flows the tests share.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class SiteTests : IClassFixture<Site>
    {
        private readonly Site site;

        public SiteTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Signs in as admin/admin; the returned browser carries the auth cookie.
        /// </summary>
        private Browser SignedIn()
        {
            var b = new Browser(site);
            b.Get("SignIn.aspx");
            b.Post("btnSignIn", "txtUserName", "admin", "txtPwd", "admin");
            return b;
        }

        private Guid PostMessage(Browser b, string name, string message)
        {
            b.Get("Default.aspx");
            string html = b.Post("btnPost", "txtUserName", name, "txtMessage", message);
            // Takes the id from the first Admin/Reply.aspx link on the page returned after
            // posting, which relies on the list putting the newest entry first. If there is no
            // match, the empty string makes the Guid constructor throw.
            return new Guid(Regex.Match(html, "Admin/Reply.aspx\\?Id=([0-9a-f-]{36})").Groups[1].Value);
        }

        [Fact]
        public void PostedMessagesAreListedNewestFirst()
        {
            var b = new Browser(site);
            // The "<1 &" text checks that the list HTML-encodes messages.
            PostMessage(b, "amy", "hello <1 & " + site.Root.Port);
            PostMessage(b, "bob", "later " + site.Root.Port);
            string html = b.Get("Default.aspx");
            // later must come before earlier, and both must be found.
            int later = html.IndexOf("later " + site.Root.Port), earlier = html.IndexOf("hello &lt;1 &amp; " + site.Root.Port);
            Assert.True(later > 0 && earlier > later, html);
            Assert.Contains("amy", html);
            Assert.DoesNotContain("<1 & " + site.Root.Port, html);
        }

        [Fact]
        public void SignInChecksTheConfiguredNameAndPassword()
        {
            var b = new Browser(site);
            // The ReturnUrl decodes to Default.aspx?x=1, which a successful sign-in should land
            // on.
            b.Get("SignIn.aspx?ReturnUrl=Default.aspx%3Fx%3D1");
            Assert.Contains("登录失败，请重试", b.Post("btnSignIn", "txtUserName", "admin", "txtPwd", "wrong"));
            // The password check is case-sensitive.
            Assert.Contains("登录失败，请重试", b.Post("btnSignIn", "txtUserName", "admin", "txtPwd", "ADMIN"));
            Assert.Null(b.AuthCookie);

            b.Post("btnSignIn", "txtUserName", "admin", "txtPwd", "admin");
            Assert.NotNull(b.AuthCookie);
            // The failed attempts leave the ReturnUrl in place for this one.
            Assert.Equal("/Default.aspx?x=1", b.Url.PathAndQuery);
            // A signed-in visit to the sign-in page is sent on to Default.aspx.
            b.Get("SignIn.aspx");
            Assert.Equal("/Default.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void AdminRepliesToAMessage()
        {
            var b = new Browser(site);
            string tag = Guid.NewGuid().ToString("N");
            Guid id = PostMessage(b, "carl", "question " + tag);
            b.Get("Admin/Reply.aspx?Id=" + id);
            // An anonymous request for an admin page is redirected to sign-in.
            Assert.Equal("/SignIn.aspx", b.Url.AbsolutePath);
            // Posting the sign-in form that the redirect produced brings the browser back to
            // Reply.aspx for the same entry.
            b.Post("btnSignIn", "txtUserName", "admin", "txtPwd", "admin");
            Assert.Equal("/Admin/Reply.aspx", b.Url.AbsolutePath);
            Assert.Contains("question " + tag, b.Html);
            Assert.Contains("siteadmin", b.Html);

            string list = b.Post("btnReply", "txtReply", "answer " + tag);
            Assert.Equal("/Default.aspx", b.Url.AbsolutePath);
            Assert.Contains("answer " + tag, list);
            // Without an Id, the reply page sends the admin back to the list.
            b.Get("Admin/Reply.aspx");
            Assert.Equal("/Default.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void SignOutEndsTheAdminSession()
        {
            var b = SignedIn();
            Guid id = PostMessage(b, "dan", "bye");
            b.Get("Admin/Reply.aspx?Id=" + id);
            Assert.Equal("/Admin/Reply.aspx", b.Url.AbsolutePath);
            // Sign-out needs no fields, only the button.
            b.Post("btnSignOut");
            Assert.Equal("/Default.aspx", b.Url.AbsolutePath);
            // The same Id now needs sign-in again.
            b.Get("Admin/Reply.aspx?Id=" + id);
            Assert.Equal("/SignIn.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void AdminDeletesOneMessage()
        {
            var b = new Browser(site);
            Guid keep = PostMessage(b, "eve", "keep me");
            Guid gone = PostMessage(b, "eve", "delete me");
            // An anonymous delete request is redirected to sign-in, and the entry stays listed.
            b.Get("Admin/Delete.aspx?Id=" + gone);
            Assert.Equal("/SignIn.aspx", b.Url.AbsolutePath);
            Assert.Contains("delete me", b.Get("Default.aspx"));

            // Opening the link only asks; the delete is the confirming post back.
            Browser admin = SignedIn();
            admin.Get("Admin/Delete.aspx?Id=" + gone);
            // A separate anonymous browser confirms the entry still exists after the admin's GET.
            Assert.Contains(gone.ToString(), new Browser(site).Get("Default.aspx"));
            // Posting btnDelete removes only the entry named in the page's URL.
            string list = admin.Post("btnDelete");
            Assert.DoesNotContain(gone.ToString(), list);
            Assert.Contains(keep.ToString(), list);
        }
    }
}
