/*
 * Runs the web site as a real process for end-to-end tests and drives it over HTTP. Site copies
 * Web/src to a temp directory, picks two adjacent free loopback ports, starts Web/run.sh through
 * bash and polls Default.aspx until the post form appears. Browser holds one HttpClient with its
 * own cookie jar and follows redirects itself. It remembers the last URL and HTML, which Post
 * needs to rebuild that page's form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// The site as the README's start command runs it (Web/run.sh), on free loopback ports with a
    /// fresh database: a copy of Web/src without App_Data/GuestBook.db. Stopped on Dispose.
    /// </summary>
    public sealed class Site : IDisposable
    {
        /// <summary>
        /// The bash process, which exec replaces with run.sh, so its Id is run.sh's and the kill in
        /// Dispose reaches it.
        /// </summary>
        private readonly Process run;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "gbsite-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Base address that every Browser request is resolved against.
        /// </summary>
        public readonly Uri Root;

        public Site()
        {
            Copy(Path.Combine(Paths.Root, "Web", "src"), dir);
            File.Delete(Path.Combine(dir, "App_Data", "GuestBook.db"));
            // Both this port and the next one were free when checked.
            int port = FreePortPair();
            Root = new Uri("http://127.0.0.1:" + port + "/");
            // Inside the -c script, $0, $1 and $2 are run.sh, the port and the copy's directory.
            // All output goes to run.log in that directory.
            run = Process.Start(new ProcessStartInfo("bash", "-c 'exec \"$0\" \"$1\" \"$2\" > \"$2/run.log\" 2>&1' "
                + Path.Combine(Paths.Root, "Web", "run.sh") + " " + port + " " + dir) { UseShellExecute = false });
            // Polls every half second. While i is below 120 and run.sh is alive, errors are
            // swallowed and retried, so startup gets about a minute. After that, or once run.sh
            // exits, the exception escapes and the fixture fails.
            for (int i = 0; ; i++)
            {
                try
                {
                    // A non-200 response throws in Browser, which counts as not ready yet.
                    if (new Browser(this).Get("Default.aspx").Contains("btnPost")) return;
                }
                catch (Exception) when (i < 120 && !run.HasExited)
                {
                }
                Thread.Sleep(500);
            }
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            // Copies files, then recurses into each subdirectory.
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }

        private static int FreePortPair()
        {
            while (true)
            {
                // Port 0 lets the system pick a free port, which is released at once so run.sh can
                // bind it.
                var l = new TcpListener(IPAddress.Loopback, 0);
                l.Start();
                int port = ((IPEndPoint)l.LocalEndpoint).Port;
                l.Stop();
                var next = new TcpListener(IPAddress.Loopback, port + 1);
                // If port+1 can't be bound, a new pair is tried.
                try { next.Start(); next.Stop(); return port; }
                catch (SocketException) { }
            }
        }

        public void Dispose()
        {
            // run.sh stops its nginx and fastcgi-mono-server4 when it gets TERM.
            Process.Start("kill", run.Id.ToString()).WaitForExit();
            // Waits up to 20 seconds for run.sh to finish before its directory is removed.
            run.WaitForExit(20000);
            Directory.Delete(dir, true);
        }
    }

    /// <summary>What a browser does: keeps cookies, follows redirects (reading '\' as '/'), posts forms back.</summary>
    public sealed class Browser
    {
        private readonly HttpClient http;
        private readonly CookieContainer cookies = new CookieContainer();
        private readonly Site site;
        public Uri Url;
        public string Html;

        public Browser(Site site)
        {
            this.site = site;
            // Redirects are turned off so Send can rewrite each Location header before following
            // it.
            http = new HttpClient(new HttpClientHandler { CookieContainer = cookies, AllowAutoRedirect = false });
        }

        /// <summary>The forms sign-in cookie, by the name Mono gives it.</summary>
        public string AuthCookie
        {
            // Null until a sign-in has set the cookie.
            get { return cookies.GetCookies(site.Root).Cast<Cookie>().Where(c => c.Name == ".MONOAUTH").Select(c => c.Value).FirstOrDefault(); }
        }

        public string Get(string path)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(site.Root, path)));
        }

        /// <summary>Posts the current page's form: its hidden fields, the given fields and the clicked button.</summary>
        public string Post(string button, params string[] fields)
        {
            // Hidden inputs are matched only when written as type, name, id, value in that order,
            // and their values are HTML-decoded.
            var form = new List<KeyValuePair<string, string>>();
            foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                form.Add(new KeyValuePair<string, string>(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value)));
            // fields alternate name and value, so ("txtUserName", "admin", "txtPwd", "admin") adds
            // two fields.
            for (int i = 0; i < fields.Length; i += 2)
                form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            // Sending the button's name with any value is what makes WebForms raise that button's
            // Click.
            form.Add(new KeyValuePair<string, string>(button, "x"));
            // The action is resolved against the current page's URL, not the site root.
            string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action)) { Content = new FormUrlEncodedContent(form) });
        }

        private string Send(HttpRequestMessage request)
        {
            HttpResponseMessage response = http.SendAsync(request).Result;
            // Set before a redirect is followed, so after a chain it holds the last URL requested.
            Url = request.RequestUri;
            // Any 3xx status counts as a redirect.
            if ((int)response.StatusCode / 100 == 3)
            {
                string location = response.Headers.Location.OriginalString;
                int q = location.IndexOf('?');
                // Backslashes become slashes only before the '?', so Admin\Reply.aspx?x=a\b
                // becomes Admin/Reply.aspx?x=a\b.
                location = q < 0 ? location.Replace('\\', '/') : location.Substring(0, q).Replace('\\', '/') + location.Substring(q);
                // Every redirect is followed as a GET, relative to the URL that redirected.
                return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(Url, location)));
            }
            Assert200(response);
            // Html keeps the body so the next Post can read its form.
            return Html = response.Content.ReadAsStringAsync().Result;
        }

        private static void Assert200(HttpResponseMessage response)
        {
            if (response.StatusCode != HttpStatusCode.OK)
                throw new HttpRequestException((int)response.StatusCode + " " + response.Content.ReadAsStringAsync().Result);
        }
    }
}
