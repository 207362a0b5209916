/*
 * Fakes the server side of one ASP.NET request so tests can run HttpContext and page code without
 * a web server. Begin builds a request from a verb, URL, body and header pairs, and installs it as
 * HttpContext.Current. Render then runs a TestPage through its life cycle on that context. ASP.NET
 * reads the request back through the Get overrides, and response bytes arrive through
 * SendResponseFromMemory into Output, which Render returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Tests
{
    /// <summary>
    /// A request as the web server hands it to ASP.NET (verb, URL, headers, body), for a real HttpContext
    /// in page code's place. The application's folder is a fresh temporary one.
    /// </summary>
    public class WorkerRequest : HttpWorkerRequest
    {
        /// <summary>
        /// The GUID gives each process its own folder, and the trailing slash lets AppDir +
        /// "App_Data" join without a separator.
        /// </summary>
        public static readonly string AppDir = Path.Combine(Path.GetTempPath(), "gbapp-" + Guid.NewGuid().ToString("N")) + "/";
        private readonly string verb, path, query;
        private readonly byte[] body;
        public readonly Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly StringBuilder Output = new StringBuilder();

        static WorkerRequest()
        {
            // CreateDirectory also creates AppDir itself.
            Directory.CreateDirectory(AppDir + "App_Data");
            // Stores the physical and virtual application paths as AppDomain data before Begin
            // creates any HttpContext, since the constructor call in Begin triggers this static
            // constructor first.
            AppDomain.CurrentDomain.SetData(".appPath", AppDir);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        private WorkerRequest(string verb, string pathAndQuery, string contentType, string body)
        {
            this.verb = verb;
            // Splits at the first '?' only, so "/a?b?c" gives path "/a" and query "b?c".
            int q = pathAndQuery.IndexOf('?');
            path = q < 0 ? pathAndQuery : pathAndQuery.Substring(0, q);
            query = q < 0 ? "" : pathAndQuery.Substring(q + 1);
            this.body = Encoding.UTF8.GetBytes(body);
            // Host has no port, so GetLocalPort gives 80 unless a header pair such as "Host",
            // "x:8080" replaces it, giving 8080.
            Headers["Host"] = "www.site.example";
            Headers["Content-Type"] = contentType;
            Headers["Content-Length"] = this.body.Length.ToString();
        }

        /// <summary>Makes HttpContext.Current a request for pathAndQuery; headers come in name, value pairs.</summary>
        public static WorkerRequest Begin(string verb, string pathAndQuery, string contentType = "", string body = "", params string[] headers)
        {
            var wr = new WorkerRequest(verb, pathAndQuery, contentType, body);
            // Pairs overwrite the defaults set in the constructor, and the dictionary ignores
            // case, so "host" replaces "Host". An odd number of strings throws on the last name.
            for (int i = 0; i < headers.Length; i += 2) wr.Headers[headers[i]] = headers[i + 1];
            HttpContext.Current = new HttpContext(wr);
            return wr;
        }

        /// <summary>Runs a page with a server-side head through its life cycle, calling onLoad in Page_Load; returns what it wrote.</summary>
        public string Render(Action<Page> onLoad)
        {
            var page = new TestPage { OnLoaded = onLoad };
            // The handler is set before ProcessRequest so that code reading the context's Handler
            // sees this page.
            HttpContext.Current.Handler = page;
            ((IHttpHandler)page).ProcessRequest(HttpContext.Current);
            // Flushing pushes buffered output through SendResponseFromMemory. Output is never
            // cleared, so a second Render on the same object returns both pages' text.
            HttpContext.Current.Response.Flush();
            return Output.ToString();
        }

        private class TestPage : Page
        {
            public Action<Page> OnLoaded;
            /// <summary>
            /// The added HtmlHead gives the page a non-null Header for onLoad code.
            /// </summary>
            protected override void FrameworkInitialize() { base.FrameworkInitialize(); Controls.Add(new HtmlHead()); }
            /// <summary>
            /// OnLoaded must be set, or this throws a NullReferenceException.
            /// </summary>
            protected override void OnLoad(EventArgs e) { base.OnLoad(e); OnLoaded(this); }
        }

        public override string GetHttpVerbName() { return verb; }
        public override string GetUriPath() { return path; }
        public override string GetFilePath() { return path; }
        public override string GetQueryString() { return query; }
        public override string GetRawUrl() { return query == "" ? path : path + "?" + query; }
        public override string GetHttpVersion() { return "HTTP/1.1"; }
        public override string GetLocalAddress() { return "127.0.0.1"; }
        public override int GetLocalPort() { string[] host = Headers["Host"].Split(':'); return host.Length > 1 ? int.Parse(host[1]) : 80; }
        public override string GetServerName() { return Headers["Host"].Split(':')[0]; }
        public override string GetRemoteAddress() { return "10.1.2.3"; }
        public override int GetRemotePort() { return 5000; }
        public override string GetAppPath() { return "/"; }
        public override string GetAppPathTranslated() { return AppDir; }
        public override string MapPath(string virtualPath) { return Path.Combine(AppDir, virtualPath.TrimStart('/')); }
        /// <summary>
        /// Known headers are looked up by their standard name in the same Headers dictionary.
        /// </summary>
        public override string GetKnownRequestHeader(int index) { return GetUnknownRequestHeader(GetKnownRequestHeaderName(index)); }
        /// <summary>
        /// TryGetValue leaves v null for a missing header, so null is returned.
        /// </summary>
        public override string GetUnknownRequestHeader(string name) { string v; Headers.TryGetValue(name, out v); return v; }
        public override string[][] GetUnknownRequestHeaders()
        {
            var l = new List<string[]>();
            foreach (var h in Headers) l.Add(new[] { h.Key, h.Value });
            return l.ToArray();
        }
        public override byte[] GetPreloadedEntityBody() { return body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        /// <summary>
        /// Status and headers are discarded, so only the body text reaches Output.
        /// </summary>
        public override void SendStatus(int statusCode, string statusDescription) { }
        public override void SendKnownResponseHeader(int index, string value) { }
        public override void SendUnknownResponseHeader(string name, string value) { }
        /// <summary>
        /// Each chunk is decoded as UTF-8 and appended in the order it arrives.
        /// </summary>
        public override void SendResponseFromMemory(byte[] data, int length) { Output.Append(Encoding.UTF8.GetString(data, 0, length)); }
        public override void SendResponseFromFile(string filename, long offset, long length) { }
        public override void SendResponseFromFile(IntPtr handle, long offset, long length) { }
        public override void FlushResponse(bool finalFlush) { }
        public override void EndOfRequest() { }
    }
}
