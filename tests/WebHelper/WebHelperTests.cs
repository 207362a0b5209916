using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.UI.WebControls;
using WebHelper.Data;
using WebHelper.Pages;
using WebHelper.Picture;
using WebHelper.Strings;
using WebHelper.UBB;
using WebHelper.Url;
using Xunit;
using Request = WebHelper.Pages.Request;
using Script = WebHelper.Script.Utility;

namespace Tests
{
    /// <summary>WebHelper's jobs W1-W19, each called the way page code calls it during a request.</summary>
    public class WebHelperTests
    {
        /// <summary>
        /// Dashed form of a Guid; many helpers are expected to give it back as
        /// 1b4e28ba2fa111d2883f0016d3cca427.
        /// </summary>
        private const string Guid1 = "1b4e28ba-2fa1-11d2-883f-0016d3cca427";

        private static WorkerRequest Get(string pathAndQuery, params string[] headers)
        {
            // A GET has no content type and no body.
            return WorkerRequest.Begin("GET", pathAndQuery, "", "", headers);
        }

        /// <summary>Runs a call that ends the response with a redirect; returns where it sent the browser.</summary>
        private static string RedirectOf(Action call)
        {
            // Response.Redirect ends the request by aborting the thread; ResetAbort cancels that
            // so the test can go on.
            try { call(); }
            catch (ThreadAbortException) { Thread.ResetAbort(); }
            // Null when the call did not redirect.
            return HttpContext.Current.Response.RedirectLocation;
        }

        [Fact]
        public void W01_BindsFormatsText()
        {
            Get("/");
            // A Guid argument comes out with no dashes and null as empty, so id={0}&n={1} gives
            // id=1b4e...a427&n=.
            Assert.Equal("show.aspx?id=1b4e28ba2fa111d2883f0016d3cca427&n=", Binds.Eval("show.aspx?id={0}&n={1}", new Guid(Guid1), null));
            // With false, a Guid passed as a string stays dashed.
            Assert.Equal("a " + Guid1, Binds.Eval("a {0}", false, Guid1));
            // Keeps the first n characters and adds ... only when the text is longer: abcdef with
            // 3 gives abc..., and abc stays abc.
            Assert.Equal("abc...", Binds.GetPartString("abcdef", 3));
            Assert.Equal("abc", Binds.GetPartString("abc", 3));
            // 1 counts as true.
            Assert.Equal("yes", Binds.SetTextByBool(1, "yes", "no"));
            Assert.True(Binds.Reversed(false));
            // Left-pads with zeros to the given width: 42 with 5 gives 00042.
            Assert.Equal("00042", Binds.GetBillID(42, 5));
        }

        [Fact]
        public void W02_CookiesAreScoped()
        {
            // Scopes prefix the lower-cased name, so Theme reads privatetheme and the public uid
            // reads publicuid. Values are URL-decoded (blue%20sky gives blue sky), and other
            // belongs to neither scope.
            var wr = Get("/", "Cookie", "privatetheme=blue%20sky; publicuid=7; other=1");
            Assert.Equal("blue sky", Cookie.GetCookie("Theme"));
            Assert.Equal("7", Cookie.GetCookie(Cookie.CookieDomain.Public, "uid", null));
            // The one-name overload reads the private scope, so uid falls back to none even though
            // publicuid is set.
            Assert.Equal("none", Cookie.GetCookie("uid", "none"));
            // Names are listed without their prefix.
            Assert.Equal(new[] { "theme" }, Cookie.GetCookieNames(Cookie.CookieDomain.Private));
            Assert.Equal(1, Cookie.GetCookieCount(Cookie.CookieDomain.Public));

            // Written values are URL-encoded with + for a space.
            Cookie.WriteCookie("Lang", "zh cn");
            Cookie.WriteCookie(Cookie.CookieDomain.Public, "uid", "8", 2);
            HttpCookie lang = HttpContext.Current.Response.Cookies["privatelang"], uid = HttpContext.Current.Response.Cookies["publicuid"];
            Assert.Equal("zh+cn", lang.Value);
            // A private cookie is scoped to the request host, a public one to the parent domain
            // with a leading dot.
            Assert.Equal("www.site.example", lang.Domain);
            Assert.Equal(".site.example", uid.Domain);
            // A public write with 2 is expected to expire more than a day from now.
            Assert.True(uid.Expires > DateTime.Now.AddDays(1));

            // Clearing writes an empty value that has already expired, so the browser drops it.
            Cookie.Clear("theme");
            Assert.Equal("", HttpContext.Current.Response.Cookies["privatetheme"].Value);
            Assert.InRange(HttpContext.Current.Response.Cookies["privatetheme"].Expires, DateTime.Now.AddDays(-2), DateTime.Now);
        }

        [Fact]
        public void W02_ClearingAScopeClearsItsCookiesOnly()
        {
            Get("/", "Cookie", "privatetheme=blue; publicuid=7");
            // Clearing a scope writes expired response cookies only for that scope's names.
            Cookie.Clear(Cookie.CookieDomain.Private);
            Assert.Equal(new[] { "privatetheme" }, HttpContext.Current.Response.Cookies.AllKeys);
            Assert.InRange(HttpContext.Current.Response.Cookies["privatetheme"].Expires, DateTime.Now.AddDays(-2), DateTime.Now);

            // A new Get starts a fresh response, so the keys checked next come from the
            // argument-free Clear alone, which covers both scopes.
            Get("/", "Cookie", "privatetheme=blue; publicuid=7");
            Cookie.Clear();
            Assert.Equal(new[] { "privatetheme", "publicuid" }, HttpContext.Current.Response.Cookies.AllKeys);
        }

        [Fact]
        public void W02_PrivateCookiesOfTheUserHostCoverTheSite()
        {
            WorkerRequest.Begin("GET", "/", "", "", "Host", "user.site.example");
            // From the user host, private cookies widen to .site.example, while the default www
            // host keeps its own name.
            Assert.Equal(".site.example", Cookie.GetCookieDomain(Cookie.CookieDomain.Private));
        }

        [Fact]
        public void W03_MethodAddsToThePage()
        {
            var btn = new Button();
            string html = Get("/p.aspx").Render(page =>
            {
                Method.AddStyleSheet(page, "site.css");
                Method.AddJs(page, "var ready = 1;");
                // The script tags and the surrounding space are stripped, leaving return
                // confirm('ok?'); in onClick; a LinkButton gets the same.
                Method.AddJsForBtn(btn, "<script language='javascript'> return confirm('ok?');</script>");
            });
            // Singleline lets . cross newlines, so the whole head element is matched.
            string head = Regex.Match(html, "<head>.*</head>", RegexOptions.Singleline).Value;
            Assert.Contains("<link href=\"site.css\" rel=\"stylesheet\" type=\"text/css\" />", head);
            Assert.Contains("<script type=\"text/javascript\">var ready = 1;</script>", head);
            Assert.Equal("return confirm('ok?');", btn.Attributes["onClick"]);

            var link = new LinkButton();
            Method.AddJsForBtn(link, "<script language='javascript'> return confirm('ok?');</script>");
            Assert.Equal("return confirm('ok?');", link.Attributes["onClick"]);
        }

        [Fact]
        public void W04_PaginationLinksKeepTheQuery()
        {
            // The page index is read from the page query value and defaults to 1 when absent.
            Get("/list.aspx?k=v&page=6");
            Assert.Equal(6, Pagination.GetPageIndex());
            // For page 6 of 20 pages, the output has first and previous links, numbered pages from
            // 4 to 8 with 6 in red, an ellipsis, page 20, then next. Each href is the current URL
            // with only the page value replaced, so k=v is kept.
            string html = Pagination.PageHtml(6, 20, null, "page");
            Assert.StartsWith("<a href=/list.aspx?k=v&page=1 >首页</a>&nbsp;&nbsp;<a href=/list.aspx?k=v&page=5 >上一页</a>", html);
            Assert.Contains("<a href=/list.aspx?k=v&page=4 >4</a>", html);
            Assert.Contains("<a href=/list.aspx?k=v&page=6 ><font color=red>6</font></a>", html);
            Assert.Contains("<a href=/list.aspx?k=v&page=8 >8</a>&nbsp;...&nbsp;<a href=/list.aspx?k=v&page=20 >20</a>", html);
            Assert.EndsWith("<a href=/list.aspx?k=v&page=7 >下一页</a>", html);
            // A single page yields no links at all.
            Assert.Equal("", Pagination.PageHtml(1, 1, null, "page"));

            Get("/list.aspx");
            Assert.Equal(1, Pagination.GetPageIndex());
        }

        [Fact]
        public void W04_PaginationShowsTheLastFivePagesAtTheEnd()
        {
            Get("/list.aspx?page=10");
            // On the last of 10 pages, the window shifts back so that five pages, 6 to 10, still
            // show, and there is no next link.
            string html = Pagination.PageHtml(10, 10, null, "page");
            // Captures each numbered link's page, red or not; first and previous links have
            // non-digit text and don't match.
            Assert.Equal(new[] { "6", "7", "8", "9", "10" }, Regex.Matches(html, @"page=(\d+) >(<font color=red>)?\d").Cast<Match>().Select(m => m.Groups[1].Value));
            Assert.DoesNotContain("下一页", html);
        }

        [Fact]
        public void W05_RequestReadsQueryFormAndServer()
        {
            // A POST carrying both a query string and a urlencoded form, in which x and i appear
            // in both.
            WorkerRequest.Begin("POST", "/dir/List.aspx?s=q&i=12&f=1.5&g=" + Guid1 + "&b=1&d=2024-01-02&x=", "application/x-www-form-urlencoded",
                "fs=form&x=from+form&fi=7&ff=2.5&i=99", "Referer", "http://www.baidu.com/s?wd=x", "User-Agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)");
            Assert.Equal("q", Request.GetQueryString("s"));
            Assert.Equal("def", Request.GetQueryString("none", "def"));
            Assert.Equal(12, Request.GetQueryInt("i", 0));
            Assert.Equal(1.5f, Request.GetQueryFloat("f", 0));
            Assert.Equal(new Guid(Guid1), Request.GetQueryGuid("g"));
            Assert.Equal(Guid.Empty, Request.GetQueryGuid("none"));
            Assert.True(Request.GetQueryBool("b", false));
            Assert.False(Request.GetQueryBool("s", false));
            Assert.Equal(new DateTime(2024, 1, 2), Request.GetQueryDateTime("d", DateTime.MinValue));
            Assert.Equal("form", Request.GetFormString("fs"));
            Assert.Equal("", Request.GetFormString("none"));
            // The query value wins unless it is empty: x is empty in the query, so the form's
            // "from form" is used.
            Assert.Equal("from form", Request.GetString("x"));
            Assert.Equal("q", Request.GetString("s"));
            Assert.Equal(7, Request.GetInt("fi", -1));
            // i is 12 from the query, not 99 from the form; fi exists only in the form and gives
            // 7.
            Assert.Equal(12, Request.GetInt("i", -1));
            Assert.Equal(2.5f, Request.GetFloat("ff", -1));
            Assert.Equal(1.5f, Request.GetFloat("f", -1));
            // Seven query names (s, i, f, g, b, d, x) plus five form names (fs, x, fi, ff, i) make
            // 12, with the duplicates counted twice.
            Assert.Equal(12, Request.GetParamCount());
            Assert.True(Request.IsPost());
            Assert.False(Request.IsGet());
            // The last path segment, lower-cased.
            Assert.Equal("list.aspx", Request.GetPageName());
            Assert.Equal("www.site.example", Request.GetHost());
            Assert.Equal("www.site.example", Request.GetCurrentFullHost());
            Assert.Equal("/dir/List.aspx?s=q&i=12&f=1.5&g=" + Guid1 + "&b=1&d=2024-01-02&x=", Request.GetRawUrl());
            // Unlike GetRawUrl, the Guid here comes out without dashes.
            Assert.Equal("http://www.site.example/dir/List.aspx?s=q&i=12&f=1.5&g=1b4e28ba2fa111d2883f0016d3cca427&b=1&d=2024-01-02&x=", Request.GetUrl());
            Assert.Equal("http://www.baidu.com/s?wd=x", Request.GetUrlReferrer());
            // Unknown server variables read as empty.
            Assert.Equal("", Request.GetServerString("NO_SUCH_VARIABLE"));
            Assert.Equal("10.1.2.3", Request.GetServerString("REMOTE_ADDR"));
            // This request has a browser agent and a search-engine referrer and counts as both;
            // the curl request without a referrer in the next test counts as neither.
            Assert.True(Request.IsBrowserGet());
            Assert.True(Request.IsSearchEnginesGet());
            // Drops the names listed with | and rebuilds the rest, each followed by &, so removing
            // i and g leaves s, f, b, d and x.
            Assert.Equal("/dir/List.aspx?s=q&f=1.5&b=1&d=2024-01-02&x=&", Request.GetQueryStringUrl("i|g"));
            // Drops only x and keeps the Guid dashed.
            Assert.Equal("/dir/List.aspx?s=q&i=12&f=1.5&g=" + Guid1 + "&b=1&d=2024-01-02&", Request.ClearQueryString("x"));
        }

        [Fact]
        public void W05_RequestWithoutReferrerOrBrowser()
        {
            // A Host header with a port replaces the default host, and the full host keeps the
            // port.
            Get("/a.aspx", "User-Agent", "curl/8.0", "Host", "www.site.example:8080");
            Assert.Equal("", Request.GetUrlReferrer());
            Assert.False(Request.IsSearchEnginesGet());
            Assert.False(Request.IsBrowserGet());
            Assert.Equal("www.site.example:8080", Request.GetCurrentFullHost());
        }

        [Fact]
        public void W06_ClientIp()
        {
            // The connection's address; a forwarded-for header is the client's own word.
            Get("/", "X-Forwarded-For", "1.2.3.4");
            Assert.Equal("10.1.2.3", Request.GetIP());
        }

        [Fact]
        public void W07_LoginRedirect()
        {
            // The user host's login page, with the whole current URL (Guid without dashes, not
            // encoded) as ReturnUrl.
            string login = "http://user.site.example/UserLogin.aspx?ReturnUrl=http://www.site.example/a.aspx?id=1b4e28ba2fa111d2883f0016d3cca427";
            Get("/a.aspx?id=" + Guid1);
            Assert.Equal(login, Request.GetLoginUrl());
            // Redirects to the same URL that GetLoginUrl builds.
            Assert.Equal(login, RedirectOf(Request.RedirectLoginPage));

            Get("/a.aspx?id=" + Guid1);
            HttpContext.Current.Handler = new System.Web.UI.Page();
            // A GenericIdentity with an empty name is unauthenticated, so the check sends the
            // browser to login.
            HttpContext.Current.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(""), null);
            Assert.Equal(login, RedirectOf(Request.CheckUserIdentity));

            Get("/a.aspx");
            HttpContext.Current.Handler = new System.Web.UI.Page();
            HttpContext.Current.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity("admin"), null);
            // A named user passes, so no redirect location is set.
            Assert.Null(RedirectOf(Request.CheckUserIdentity));
        }

        [Fact]
        public void W08_SavesTheUploadedFile()
        {
            // One file part named f with boundary XX; the CRLF before the closing boundary is not
            // part of the content.
            string body = "--XX\r\nContent-Disposition: form-data; name=\"f\"; filename=\"a.txt\"\r\nContent-Type: text/plain\r\n\r\nhello file\r\n--XX--\r\n";
            WorkerRequest.Begin("POST", "/up.aspx", "multipart/form-data; boundary=XX", body);
            string path = WorkerRequest.AppDir + "up.txt";
            // Writes the uploaded file's bytes to the given path.
            Request.SaveRequestFile(path);
            Assert.Equal("hello file", File.ReadAllText(path));
        }

        [Fact]
        public void W09_SiteUrlRules()
        {
            // The same cached instance comes back on every call.
            SiteUrls urls = SiteUrls.GetSiteUrls();
            Assert.Same(urls, SiteUrls.GetSiteUrls());
            SiteUrls.URLRewrite rss = urls.Urls.Single(u => u.Name == "rss");
            // Pattern, Page and QueryString together form a regex rewrite: /rss-<id>.aspx becomes
            // /rss.aspx?id=<id>.
            Assert.Equal("/rss.aspx?id=1b4e28ba2fa111d2883f0016d3cca427", Regex.Replace("/rss-1b4e28ba2fa111d2883f0016d3cca427.aspx", rss.Pattern, rss.Page + "?" + rss.QueryString));
            SiteUrls.URLRewrite theme = urls.Urls.First(u => u.Name == "forum");
            // The first forum rule maps the id and page number in /theme-<id>-3.aspx to query
            // values.
            Assert.Equal("/theme.aspx?id=1b4e28ba2fa111d2883f0016d3cca427&page=3", Regex.Replace("/theme-1b4e28ba2fa111d2883f0016d3cca427-3.aspx", theme.Pattern, theme.Page + "?" + theme.QueryString));

            // Passing null keeps the cached instance.
            SiteUrls.SetInstance(null);
            Assert.Same(urls, SiteUrls.GetSiteUrls());
            // The argument-free overload reloads, giving a new object with 5 rules.
            SiteUrls.SetInstance();
            Assert.NotSame(urls, SiteUrls.GetSiteUrls());
            Assert.Equal(5, SiteUrls.GetSiteUrls().Urls.Count);
        }

        [Fact]
        public void W10_HintReplacesThePage()
        {
            // The hint page replaces the whole output: no original head, the message HTML-encoded,
            // a back link to history.go(-1) and a home link.
            string html = Get("/p.aspx").Render(page => Utility.ShowHint("name <required>"));
            Assert.DoesNotContain("<head>", html);
            Assert.Contains("系统提示", html);
            Assert.Contains("name &lt;required&gt;", html);
            Assert.Contains("href='javascript:history.go(-1);'", html);
            Assert.Contains("返回首页", html);

            // Given a URL, the link goes there with & encoded in the attribute, and the home link
            // is left out.
            html = Get("/p.aspx").Render(page => Utility.ShowHint("done", "list.aspx?a=1&b=2"));
            Assert.Contains("href='list.aspx?a=1&amp;b=2'", html);
            Assert.DoesNotContain("返回首页", html);
        }

        [Fact]
        public void W11_Thumbnails()
        {
            // A 40×20 source, black with a white band 20 pixels wide in the middle (x from 10 to
            // 29).
            string src = WorkerRequest.AppDir + "src.png";
            using (var bmp = new Bitmap(40, 20))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Black);
                    g.FillRectangle(Brushes.White, 10, 0, 20, 20);
                }
                bmp.Save(src, System.Drawing.Imaging.ImageFormat.Png);
            }
            // Sizes for a 10×10 request: HeightAndWidth forces 10×10, and WidthOnly keeps the 2:1
            // ratio at width 10, giving 10×5. HeightOnly at height 10 gives 20×10, and Cut crops
            // to 10×10.
            var sizes = new Dictionary<Range.ThumbnailMode, Size>
            {
                { Range.ThumbnailMode.HeightAndWidth, new Size(10, 10) },
                { Range.ThumbnailMode.WidthOnly, new Size(10, 5) },
                { Range.ThumbnailMode.HeightOnly, new Size(20, 10) },
                { Range.ThumbnailMode.Cut, new Size(10, 10) },
            };
            foreach (var mode in sizes)
            {
                string thumb = WorkerRequest.AppDir + mode.Key + ".jpg";
                // Each thumbnail is written under its mode's name.
                Assert.True(Range.MakeThumbnail(src, thumb, 10, 10, mode.Key));
                using (var img = new Bitmap(thumb))
                {
                    Assert.Equal(mode.Value, img.Size);
                    // Cut keeps the white middle of the wide picture; the others squeeze its black sides in.
                    Assert.Equal(mode.Key == Range.ThumbnailMode.Cut, img.GetPixel(0, 2).GetBrightness() > 0.8);
                }
            }
            string err;
            // A missing source returns false, with the reason in err, rather than throwing.
            Assert.False(Range.MakeThumbnail(WorkerRequest.AppDir + "none.png", WorkerRequest.AppDir + "x.jpg", 10, 10, Range.ThumbnailMode.Cut, out err));
        }

        [Fact]
        public void W12_Scripts()
        {
            Assert.Equal("<script type='text/javascript'>this.location.href='a.aspx'</script>", Script.GotoUrl("a.aspx"));
            // Builds a javascript: call to the page's Alert function with an empty second
            // argument.
            Assert.Equal("javascript:Alert('hi','');", Script.Alert("hi"));
            Assert.Equal("javascript:Alert('it\\u0027s','');", Script.Alert("it's"));
            // Client mode with Back puts history.back(1) in the second argument.
            Assert.Equal("javascript:Alert('hi','history.back(1)');", Script.Alert("hi", Script.AlertType.Client, "Back"));
            Assert.Equal("javascript:return Confirm('sure?');", Script.Confirm("sure?"));
            Assert.Equal("<script type='text/javascript'>window.close();</script>", Script.CloseWeb());
            Assert.Equal("<script type='text/javascript'>window.external.addfavorite('http://a/','A');</script>", Script.AddFavorite("http://a/", "A"));
            Assert.Equal("this.style.behavior='url(#default#homepage)';this.sethomepage('http://a/')", Script.SetHomePage("http://a/"));
            Assert.Equal("<script>location='a.aspx';</script>", Script.GotoURL("a.aspx"));

            string html = Get("/p.aspx").Render(page =>
            {
                // Server mode returns null and instead writes the call into the page, run from
                // window.onload.
                Assert.Null(Script.Alert("saved", Script.AlertType.Server, "list.aspx"));
                Script.Confirm("sure?", Script.AlertType.Server);
            });
            Assert.Contains("Alert('saved','list.aspx');", html);
            // A server-mode Confirm passes document.all as its second argument.
            Assert.Contains("Confirm('sure?',document.all);", html);
            Assert.Contains("window.onload=function(){", html);
        }

        [Fact]
        public void W13_Converts()
        {
            // Values up to 1999999999 parse; 2000000000, 11 digits, a leading + or letter, a lone
            // minus and null all give the default.
            Assert.Equal(-12, Converts.StrToInt("-12"));
            Assert.Equal(1999999999, Converts.StrToInt("1999999999", 5));
            Assert.Equal(5, Converts.StrToInt("2000000000", 5));
            Assert.Equal(5, Converts.StrToInt("x123456789", 5));
            Assert.Equal(5, Converts.StrToInt("12345678901", 5));
            Assert.Equal(5, Converts.StrToInt("+5", 5));
            Assert.Equal(5, Converts.StrToInt("-", 5));
            Assert.Equal(5, Converts.StrToInt(null, 5));
            // Items that don't parse, including empty ones, become 0, so 1,a,,3 gives 1,0,0,3.
            // GetStringList keeps empty items.
            Assert.Equal(new[] { 1, 0, 0, 3 }, Converts.GetIntList("1,a,,3", ','));
            Assert.Equal(new[] { "a", "", "b" }, Converts.GetStringList("a,,b", ','));
            // TRUE counts as true, yes does not.
            Assert.True(Converts.StrToBool("TRUE"));
            Assert.False(Converts.StrToBool("yes"));
            // The <b> tags pass through while <i class='c'> is encoded, quotes included.
            Assert.Equal("<b>x</b>&lt;i class=&#39;c&#39;&gt;", Converts.GetSafeInputStr("<b>x</b><i class='c'>"));
            Assert.Equal(-1.5f, Converts.StrToFloat("-1.5", 0));
            // Exponent notation is rejected: 1e5 gives the default 9.
            Assert.Equal(9f, Converts.StrToFloat("1e5", 9));
            Assert.Equal(9f, Converts.StrToFloat("1.x", 9));
            Assert.Equal(9f, Converts.StrToFloat("-", 9));
            Assert.Equal(new Guid(Guid1), Converts.StrToGuid(Guid1));
            Assert.Equal(Guid.Empty, Converts.StrToGuid("nope"));
            // Upper case with no dashes; null gives 32 zeros.
            Assert.Equal("1B4E28BA2FA111D2883F0016D3CCA427", Converts.GuidToStr(Guid1));
            Assert.Equal(new string('0', 32), Converts.GuidToStr(null));
            Assert.Equal(DateTime.MinValue, Converts.StrToDateTime("not a date", DateTime.MinValue));
        }

        [Fact]
        public void W14_PasswordHash()
        {
            Func<HashAlgorithm, string, string> hex = (h, s) => BitConverter.ToString(h.ComputeHash(Encoding.UTF8.GetBytes(s))).Replace("-", "");
            // MD5 of the upper-case hex SHA-1 of the UTF-8 password, also as upper-case hex with
            // no dashes.
            Assert.Equal(hex(MD5.Create(), hex(SHA1.Create(), "secret")), SecurityPassword.GetSecurityPassword("secret"));
        }

        [Fact]
        public void W15_HighlightAndLeft()
        {
            // Wraps the match in a font tag; the color f00 is written as #F00000.
            Assert.Equal("a <font color=\"#F00000\">key</font> b", StringC.HighlightKeyword("a key b", "key", "f00"));
            // A null keyword leaves the text unchanged.
            Assert.Equal("a key b", StringC.HighlightKeyword("a key b", null, "f00", 1, 2));
            Assert.Equal("abc", StringC.Left("abc", 5));
            // 中文字符串 is cut to fit 4 and ends with …; the test expects the fifth character, 串, to
            // be gone.
            string cut = StringC.Left("中文字符串", 4);
            Assert.EndsWith("…", cut);
            Assert.DoesNotContain("串", cut);
        }

        [Fact]
        public void W16_SysInfo()
        {
            string text = "select name from t where a='1' or \"b\" & drop";
            // Encoding hides SQL words and quotes, and decoding restores the text exactly.
            string encoded = SysInfo.EncodeString(text);
            Assert.DoesNotContain("select", encoded);
            Assert.DoesNotContain("'", encoded);
            Assert.Equal(text, SysInfo.UncodeString(encoded));
            Assert.Equal("", SysInfo.EncodeString(null));
            // Worked numbers: 60 stays 60秒, 61 becomes 1分1秒, 3661 becomes 1小时1分1秒, and unreadable
            // text gives 0秒.
            Assert.Equal("60秒", SysInfo.ConvertToTime("60"));
            Assert.Equal("1分1秒", SysInfo.ConvertToTime("61"));
            Assert.Equal("1小时1分1秒", SysInfo.ConvertToTime("3661"));
            Assert.Equal("0秒", SysInfo.ConvertToTime("x"));
            // A space becomes &nbsp;, ' becomes &acute; and " becomes &quot;, and angle brackets
            // are encoded.
            Assert.Equal("&lt;a&nbsp;&acute;b&acute;&quot;&gt;", SysInfo.replaceStr("<a 'b'\">"));

            Get("/p.aspx?a=1");
            File.WriteAllText(WorkerRequest.AppDir + "here.txt", "");
            // The virtual path is resolved against the application directory.
            Assert.True(SysInfo.FileExists("/here.txt"));
            Assert.False(SysInfo.FileExists("/missing.txt"));
            // Redirects to Error.aspx with the id. With 1 it adds the current URL as a URL-encoded
            // backurl; with 2 it does not.
            Assert.Equal("/Error.aspx?id=5&backurl=http%3a%2f%2fwww.site.example%2fp.aspx%3fa%3d1", RedirectOf(() => SysInfo.Error(5, 1)));
            Get("/p.aspx");
            Assert.Equal("/Error.aspx?id=5", RedirectOf(() => SysInfo.Error(5, 2)));
        }

        [Fact]
        public void W17_ReplaceRules()
        {
            // Replace swaps bad for good and Hide removes x, so "xday" becomes "day".
            var rules = new List<strReplace>
            {
                new strReplace(setReplace.ReplaceMode.Replace, "bad", "good"),
                new strReplace(setReplace.ReplaceMode.Hide, "x", null),
            };
            Assert.Equal("a good day", setReplace.ReplaceAs("a bad xday", rules));
            rules.Add(new strReplace(setReplace.ReplaceMode.Limit, "spam", null));
            Assert.Equal("a good day", setReplace.ReplaceAs("a bad xday", rules));
            // Once a Limit rule's word spam appears, the whole result is empty; text without spam
            // is unaffected.
            Assert.Equal("", setReplace.ReplaceAs("a bad spam", rules));
        }

        [Fact]
        public void W18_SmiliesFromAppData()
        {
            // Entries without a url attribute are left out, so id 2 is dropped and 1 and 3 come
            // back in file order.
            File.WriteAllText(WorkerRequest.AppDir + "App_Data/SmiliesInfo.xml",
                "<SmiliesInfo><s id=\"1\" code=\":)\" url=\"smile.gif\" /><s id=\"2\" code=\":(\" /><s id=\"3\" code=\":D\" url=\"grin.gif\" /></SmiliesInfo>");
            Get("/");
            SmiliesInfo[] list = SmiliesInfo.GetList();
            Assert.Equal(new[] { "1 :) smile.gif", "3 :D grin.gif" }, list.Select(s => s.Id + " " + s.Code + " " + s.Url));
        }

        [Fact]
        public void W19_UrlEncoding()
        {
            Get("/");
            string path = "/a-" + Guid.Empty + "/b.aspx?id=";
            // Only the Guid after id= loses its dashes; the one inside the path stays as written.
            Assert.Equal(path + "1b4e28ba2fa111d2883f0016d3cca427", Encode.EncodeGuid(path + Guid1));
            // Only 中 is percent-encoded, as its UTF-8 bytes %e4%b8%ad; the space and ASCII stay as
            // they are.
            Assert.Equal("b.aspx?q=a b%e4%b8%ad&r=1", Encode.EncodeGBcode("b.aspx?q=a b中&r=1"));
            Assert.Equal("b.aspx?id=1b4e28ba2fa111d2883f0016d3cca427&q=%e4%b8%ad", Encode.EncodeUrl("b.aspx?id=" + Guid1 + "&q=中"));
            // + and an existing %2b are left alone, so nothing is encoded twice.
            Assert.Equal("b.aspx?q=1+1 2&r=%2b", Encode.EncodeUrl("b.aspx?q=1+1 2&r=%2b"));
        }
    }
}
