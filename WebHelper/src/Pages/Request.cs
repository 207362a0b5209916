/*
 * Static helpers over the current HttpContext request, usable only while a request is being
 * handled. They read URL parts, the referrer, the HTTP method and server variables. They fetch
 * query and form values with fallbacks; the combined getters try the query string before the form.
 * They also report the client IP, save an upload, and rebuild the current path plus query string
 * minus chosen keys, which Pagination uses for its page links. URLs returned by GetUrl and
 * GetUrlReferrer pass through Encode.EncodeUrl.
 */
using System;
using System.Web;
using System.Web.UI;

namespace WebHelper.Pages
{
    /// <summary>
    /// HTTP请求的一些参数数据。
    /// </summary>
    public class Request
    {
        #region 取当前URL相关参数 （获取地址、应用域名地址、主机外部图标地址）
        /// <summary>
        ///  用于得到当前请求的URL。
        /// </summary>
        /// <returns></returns>
        public static string GetUrl()
        {
            //编码地址
            return WebHelper.Url.Encode.EncodeUrl(HttpContext.Current.Request.Url.ToString());
        }
        /// <summary>
        /// 取得上一次用户提交请求的URL。
        /// </summary>
        /// <returns></returns>
        public static string GetUrlReferrer()
        {
            // A missing referrer makes UrlReferrer null, so ToString throws; the empty catch
            // leaves Tmp null and the method returns an empty string.
            string Tmp = null;
            try
            {
                Tmp = HttpContext.Current.Request.UrlReferrer.ToString();
            }
            catch { }
            if (Tmp == null)
            {
                return "";
            }
            else
            {
                return WebHelper.Url.Encode.EncodeUrl(Tmp);
            }
        }
        #endregion

        #region 返回登陆页面（获得登陆地址、执行登陆页面）
        /// <summary>
        /// 获得登陆地址
        /// </summary>
        /// <returns></returns>
        public static string GetLoginUrl()
        {

            // The current URL, after Encode.EncodeUrl, is appended as ReturnUrl to the login page
            // on the host given by Utility.UserDomain.
            return "http://" + Utility.UserDomain + "/UserLogin.aspx?ReturnUrl=" + GetUrl();
        }

        /// <summary>
        /// 执行登陆页面
        /// </summary>
        /// <returns></returns>
        public static void RedirectLoginPage()
        {
            // Response.Redirect with only a URL ends the current response, so code after this call
            // in the page does not run.
            HttpContext.Current.Response.Redirect(GetLoginUrl());
        }
        #endregion 


        #region 用户身份认证(当用户没有登陆的时候，则执行登陆页面)
        /// <summary>
        /// Casts the current handler to Page, so it can only be called while a Web Forms page is
        /// handling the request; unauthenticated users are sent to the login page.
        /// </summary>
        public static void CheckUserIdentity()
        {
            //判断如果当前页面处于未登陆的状态则执行登陆页面
            if (!(((Page)HttpContext.Current.Handler).User.Identity.IsAuthenticated)) RedirectLoginPage();
        }
        #endregion


        #region 以下部分是关于服务器地址的一些调用

        /// <summary>
        /// 取得客户端的主机名和端口号
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentFullHost()
        {
            HttpRequest request = HttpContext.Current.Request;
            // The port is added only when it differs from the scheme's default, e.g. the host plus
            // ':8080' on port 8080, but the bare host on port 80 over http.
            if (!request.Url.IsDefaultPort)
            {
                return string.Format("{0}:{1}", request.Url.Host, request.Url.Port.ToString());
            }

            return request.Url.Host;
        }


        /// <summary>
        /// 主机外部域名ip信息
        /// </summary>
        /// <returns></returns>
        public static string GetHost()
        {
            // Host part of the request URL only, never with a port.
            return HttpContext.Current.Request.Url.Host;
        }

        /// <summary>
        /// 返回从浏览器初始处的请求中获得的原始URL
        /// </summary>
        /// <returns></returns>
        public static string GetRawUrl()
        {
            // RawUrl keeps the path and query exactly as the client sent them, before any
            // rewriting.
            return HttpContext.Current.Request.RawUrl;
        }

        /// <summary>
        /// 判断当前访问是否以post提交为访问方式。
        /// </summary>
        /// <returns></returns>
        public static bool IsPost()
        {
            // String.Equals is case-sensitive, so only the exact uppercase method name matches.
            return HttpContext.Current.Request.HttpMethod.Equals("POST");
        }

        /// <summary>
        /// 判断当前访问是否以get提交为访问方式。
        /// </summary>
        /// <returns></returns>
        public static bool IsGet()
        {
            return HttpContext.Current.Request.HttpMethod.Equals("GET");
        }

        /// <summary>
        /// 获取服务器端变量数据。
        /// </summary>
        /// <param name="strName"></param>
        /// <returns></returns>
        public static string GetServerString(string strName)
        {
            // Missing server variables give an empty string instead of null.
            if (HttpContext.Current.Request.ServerVariables[strName] == null)
            {
                return "";
            }
            return HttpContext.Current.Request.ServerVariables[strName].ToString();
        }
        #endregion

        #region 以下部分是关于内部情况的一些调用
        /// <summary>
        /// 判断当前访问者是否来自浏览器软件
        /// </summary>
        /// <returns></returns>
        public static bool IsBrowserGet()
        {
            // Substring test on the lowercased browser type, so any type containing one of these
            // fragments counts; 'ie' matches any name with those two letters in a row.
            string[] BrowserName = { "ie", "opera", "netscape", "mozilla" };
            string Tmp = HttpContext.Current.Request.Browser.Type.ToLower();
            for (int i = 0; i < BrowserName.Length; i++)
            {
                if (Tmp.IndexOf(BrowserName[i]) >= 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 判断当前访问者是否来自搜索引擎的搜索链接 。
        /// </summary>
        /// <returns></returns>
        public static bool IsSearchEnginesGet()
        {
            string[] SearchEngineName ={"google" ,"yahoo","msn","baidu","sogou","sohu","sina","163","lycos","tom"};
            // No referrer means the visit is not counted as coming from a search engine.
            if (HttpContext.Current.Request.UrlReferrer == null)
            {
                return false;
            }
            // The whole lowercased referrer URL is searched, path and query included, and the
            // first fragment found anywhere returns true.
            string Tmp = HttpContext.Current.Request.UrlReferrer.ToString().ToLower();
            for (int i = 0; i < SearchEngineName.Length; i++)
            {
                if (Tmp.IndexOf(SearchEngineName[i]) >= 0)
                {
                    return (true);
                }
            }
            return false;
        }
        #endregion

        #region 获取指定的QueryString参数，不存在或格式不对均返回默认值
        /// <summary>
        /// 获取指定的QueryString数据，返回其Float数据。如果出错返回defValue
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static float GetQueryFloat(string strName, float defValue)
        {
            // Parsing and fallback are left to Strings.Converts.StrToFloat, which gets null when
            // the key is absent.
            return Strings.Converts.StrToFloat(HttpContext.Current.Request.QueryString[strName], defValue);
        }

        /// <summary>
        /// 获取指定的QueryString数据，返回其Int数据。如果出错返回defValue
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static int GetQueryInt(string strName, int defValue)
        {
            return Strings.Converts.StrToInt(HttpContext.Current.Request.QueryString[strName], defValue);
        }

        /// <summary>
        /// 得到指定Url参数的值。如果参数不存在，则返回defValue。
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static string GetQueryString(string strName, string defValue)
        {
            // The indexer returns null for a missing key; a key present with an empty value
            // returns an empty string, not defValue.
            if (HttpContext.Current.Request.QueryString[strName] == null)
            {
                return defValue;
            }
            return HttpContext.Current.Request.QueryString[strName];
        }

        /// <summary>
        /// 获取指定的QueryString数据，以字符型返回。
        /// </summary>
        /// <param name="strName"></param>
        /// <returns></returns>
        public static string GetQueryString(string strName)
        {
            // Passing null as the default means a missing key yields null.
            return GetQueryString(strName, null);
        }

        /// <summary>
        /// 得到指定Url参数（GUID类型）。
        /// </summary>
        /// <param name="strName"></param>
        /// <returns></returns>
        public static Guid GetQueryGuid(string strName)
        {
            if (HttpContext.Current.Request.QueryString[strName] == null)
            {
                // A missing key gives Guid.Empty; any present value is handed to
                // Strings.Converts.StrToGuid.
                return new Guid();
            }
            return (Strings.Converts.StrToGuid(HttpContext.Current.Request.QueryString[strName]));
        }

        /// <summary>
        /// 获取指定的QueryString数据，返回其Bool数据。如果出错返回defValue.   
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static Boolean GetQueryBool(string strName, Boolean defValue)
        {
            // Only the exact strings '1' and '0' are read; 'true', 'false', anything else and a
            // missing key all return defValue.
            if (HttpContext.Current.Request.QueryString[strName] == "1")
            {
                return true;
            }
            else if (HttpContext.Current.Request.QueryString[strName] == "0")
            {
                return false;
            }
            else
            {
                return defValue;
            }

        }

        /// <summary>
        /// 获取指定的QueryString数据，返回其DateTime类型数据。如果出错返回defValue.
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static DateTime GetQueryDateTime(string strName, DateTime defValue)
        {
            // A missing key returns defValue without calling the converter.
            if (HttpContext.Current.Request.QueryString[strName] == null)
                return defValue;
            else
                return Strings.Converts.StrToDateTime(HttpContext.Current.Request.QueryString[strName], defValue);
        }
        #endregion

        #region 以下是旧的方法，还是能用的

        /// <summary>
        /// 得到當前頁檔名稱。
        /// </summary>
        /// <returns>當前頁檔名稱。</returns>
        public static string GetPageName()
        {
            // Last segment of the URL path, lowercased; a path ending in '/' gives an empty
            // string.
            string[] urlArr = HttpContext.Current.Request.Url.AbsolutePath.Split('/');
            return urlArr[urlArr.Length - 1].ToLower();
        }



        /// <summary>
        /// 获取QueryString表单(Form)的总数量。
        /// </summary>
        /// <returns>int参数类型的Form变量的长度之和</returns>
        public static int GetParamCount()
        {
            // Adds the number of distinct keys in the form to the number in the query string, so a
            // key present in both is counted twice.
            return HttpContext.Current.Request.Form.Count + HttpContext.Current.Request.QueryString.Count;
        }

        #endregion

        #region 以下部分是关于所提交表单的信息处理

        #region 获取指定的表单不同类型的数据

        /// <summary>
        /// 获取表单中指定的值，返回string类型数据。
        /// </summary>
        /// <param name="strName"></param>
        /// <returns></returns>
        public static string GetFormString(string strName)
        {
            // A missing field gives an empty string rather than null.
            if (HttpContext.Current.Request.Form[strName] == null)
            {
                return "";
            }
            return HttpContext.Current.Request.Form[strName];
        }

        /// <summary>
        /// 获取表单或URL参数中指定的值，返回string类型数据。
        /// </summary>
        /// <param name="strName"></param>
        /// <returns></returns>
        public static string GetString(string strName)
        {

            // The query value wins unless it is missing or empty; then the form field is read,
            // which itself falls back to an empty string.
            if ("".Equals(GetQueryString(strName, "")))
            {
                return GetFormString(strName);
            }
            else
            {
                return GetQueryString(strName, null);
            }
        }

        /// <summary>
        /// 获取表单中指定的值，返回Int类型数据。
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static int GetFormInt(string strName, int defValue)
        {
            return Strings.Converts.StrToInt(HttpContext.Current.Request.Form[strName], defValue);
        }


        /// <summary>
        /// 获取表单或URL参数中指定的值，返回Int类型数据。
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static int GetInt(string strName, int defValue)
        {
            // Any query lookup that yields defValue sends the read to the form, so a query value
            // equal to defValue is treated as absent; otherwise the query value is parsed a second
            // time and returned.
            if (GetQueryInt(strName, defValue) == defValue)
            {
                return GetFormInt(strName, defValue);
            }
            else
            {
                return GetQueryInt(strName, defValue);
            }
        }

        /// <summary>
        /// 获取表单中指定的值，返回Float类型数据。
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static float GetFormFloat(string strName, float defValue)
        {
            return Strings.Converts.StrToFloat(HttpContext.Current.Request.Form[strName], defValue);
        }

        /// <summary>
        /// 获取表单或URL参数中指定的值，返回Float类型数据。
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static float GetFloat(string strName, float defValue)
        {
            // Same fallback as GetInt, comparing floats with ==, so only a result exactly equal to
            // defValue moves the read to the form.
            if (GetQueryFloat(strName, defValue) == defValue)
            {
                return GetFormFloat(strName, defValue);
            }
            else
            {
                return GetQueryFloat(strName, defValue);
            }
        }


        #endregion

        /// <summary>
        /// 获得当前客户端的IP.
        /// </summary>
        /// <returns></returns>
        public static string GetIP()
        {
            string ip = string.Empty;

            // REMOTE_ADDR is tried first, then UserHostAddress; whatever is found must pass
            // Strings.Valids.IsIP, or the fixed all-zero address is returned.
            ip = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
            if (ip == null || ip == string.Empty)
            {
                ip = HttpContext.Current.Request.UserHostAddress;
            }
            if(ip == null || ip == string.Empty || !Strings.Valids.IsIP(ip))
            {
                return "0.0.0.0";
            }
            return ip;
        }

        /// <summary>
        /// 获取上传文件的方法
        /// 上传文件
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static void  SaveRequestFile(string path)
        {

            // Only the first uploaded file is saved, to the given physical path; further files are
            // ignored, and nothing happens when no file was sent.
            if (HttpContext.Current.Request.Files.Count > 0)
            {

                System.Web.HttpPostedFile file = HttpContext.Current.Request.Files[0];
                file.SaveAs(path);

            }

        }

        #endregion

        #region 获得WEB环境中的变量类

        #region 提取部分查询条件
        /// <summary>
        /// 获取当前页面对应的QUERY_STRING,删除指定的参数
        /// </summary>
        /// <param name="querystringarray">用于指定不读取的键,用|隔开</param>
        public static string ClearQueryString(string querystringarray)
        {

            String Qstring;
            String QstringValue;
            String[] qstringarray;
            // The result starts with the executing file's virtual path and '?', and each kept pair
            // adds 'key=value&', so it always ends with '?' or '&' and a caller can append one
            // more pair directly.
            String query = HttpContext.Current.Request.CurrentExecutionFilePath + "?";
            for (int i = 0; i < HttpContext.Current.Request.QueryString.Count; i++)
            {
                Qstring = HttpContext.Current.Request.QueryString.GetKey(i);
                // For a key sent several times, the collection returns its values joined by
                // commas, which are then encoded as one value.
                QstringValue = HttpContext.Current.Request.QueryString[i].ToString();
                if (Qstring != "")
                {
                    // Exclusion is an exact, case-sensitive match against the '|'-separated names,
                    // and empty names in the list match nothing; e.g. excluding 'page' from a
                    // request with page=3&type=2 gives the path plus '?type=2&'.
                    qstringarray = querystringarray.Split('|');
                    bool excluded = false;
                    foreach (String s in qstringarray)
                    {
                        if (s == Qstring && s != "")
                        {
                            excluded = true;
                        }
                    }
                    if (!excluded)
                    {
                        // Both key and value are URL-encoded with Server.UrlEncode before being
                        // appended.
                        query += HttpContext.Current.Server.UrlEncode(Qstring) + "=" + HttpContext.Current.Server.UrlEncode(QstringValue) + "&";
                    }
                }
            }

            return query;
        }


        /// <summary>
        /// 获取当前页面对应的QUERY_STRING,删除指定的参数
        /// </summary>
        /// <param name="m_exclude">用于指定不读取的键,用|隔开，query中不添加</param>
        public static string GetQueryStringUrl(string m_exclude)
        {

            // Gives the same result as ClearQueryString for the same argument; Pagination.PageHtml
            // calls this with the page key so the new page number can be appended.
            String Qstring;
            String QstringValue;
            String[] qstringarray;
            //可以实现CurrentExecutionFilePath参数提取。
            String query = HttpContext.Current.Request.CurrentExecutionFilePath + "?";
            for (int i = 0; i < HttpContext.Current.Request.QueryString.Count; i++)
            {
                Qstring = HttpContext.Current.Request.QueryString.GetKey(i);
                QstringValue = HttpContext.Current.Request.QueryString[i].ToString();
                if (Qstring != "")
                {
                    qstringarray = m_exclude.Split('|');
                    bool excluded = false;
                    foreach (String s in qstringarray)
                    {
                        if (s == Qstring && s != "")
                        {
                            excluded = true;
                        }
                    }
                    if (!excluded)
                    {
                        query += HttpContext.Current.Server.UrlEncode(Qstring) + "=" + HttpContext.Current.Server.UrlEncode(QstringValue) + "&";
                    }
                }
            }

            return query;
        }
        #endregion

        #endregion


    }
}
