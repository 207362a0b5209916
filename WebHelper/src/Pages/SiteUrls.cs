using System.Collections.Generic;

namespace WebHelper.Pages
{
    public class SiteUrls
    {
        // Created on first request to GetSiteUrls.
        private static volatile SiteUrls instance = null;
        // Only used for locking/syncronization
        private static object lockHelper = new object();

        private List<URLRewrite> _Urls;
        /// <summary>
        /// Every caller of GetSiteUrls shares this list, so replacing it affects all of them.
        /// </summary>
        public List<URLRewrite> Urls    // SiteUrls.Urls: This is the syntax that is used to access URLRewrite list Urls
        {
            get { return _Urls; }
            set { _Urls = value; }
        }

        // Private constructor so that only this class
        // can call the constructor to create the singleton object.
        private SiteUrls()
        {
            List<URLRewrite> lUrls = new List<URLRewrite>();
            // Create sample redirection
            lUrls.Add(new URLRewrite("forum", "/theme-(\\w{32})(-(\\d+))?.aspx", "/theme.aspx", "id=$1&page=$3"));
            lUrls.Add(new URLRewrite("forum", "/forum-(\\w{32})(-(\\d+))?.aspx", "/forum.aspx", "id=$1&page=$3"));
            lUrls.Add(new URLRewrite("topic", "/topic-(\\w{32})(-(\\d+))?.aspx", "/topic.aspx", "id=$1&page=$3"));
            lUrls.Add(new URLRewrite("user", "/user-(\\w{32})*.aspx", "/user.aspx", "id=$1"));
            // The id is $2 because $1 is the outer optional group that also holds the dash.
            lUrls.Add(new URLRewrite("rss", "/rss(-(\\w{32}))?.aspx", "/rss.aspx", "id=$2"));
            // Call a Set accessor on member Urls
            // to store local List lUrls
            Urls = lUrls;
        }

        // Code to control creation of this object
        public static SiteUrls GetSiteUrls()
        {
            if (instance == null)
            {
                lock (lockHelper)
                {
                    // The second check inside the lock stops two threads that both saw null from
                    // each building an instance. The volatile field lets other threads see the
                    // assigned reference.
                    if (instance == null)
                        instance = new SiteUrls();
                }
            }
            return instance;
        }


        public static void SetInstance(SiteUrls anInstance)
        {
            // A null argument is ignored, so the current instance stays in place.
            if (anInstance != null)
                instance = anInstance;
        }

        public static void SetInstance()
        {
            // This rebuilds the default rules and replaces any instance set earlier. Callers still
            // holding the old instance keep its list.
            SetInstance(new SiteUrls());
        }
        
        /// <summary>
        /// Store properties for each Url
        /// </summary>
        public class URLRewrite
        {
            private string _Name;
            public string Name           // SiteUrls.URLRewrite.Name: This is the syntax that is used to access Name
            {
                // The value keyword contains the new value
                get { return _Name; }
                set { _Name = value; }
            }

            private string _Pattern;
            public string Pattern
            {
                get { return _Pattern; }
                set { _Pattern = value; }
            }

            private string _Page;
            public string Page
            {
                get { return _Page; }
                set { _Page = value; }
            }

            private string _QueryString;
            public string QueryString
            {
                get { return _QueryString; }
                set { _QueryString = value; }
            }

            public URLRewrite(string name, string pattern, string page, string querystring)
            {
                // these are assigned directly (not using Access methods)
                _Name = name;
                _Pattern = pattern;
                _Page = page;
                _QueryString = querystring;
            }
        }
    }
}
