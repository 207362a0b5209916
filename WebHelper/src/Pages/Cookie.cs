/*
 * Reads and writes cookies on the current HttpContext under a key built from the scope name
 * (Private or Public) plus the caller's name, lowercased and URL-encoded. Values are URL-encoded
 * when written and decoded when read. Every write goes through the four-argument WriteCookie. It
 * chooses the cookie domain from the scope through GetCookieDomain, which uses the shared
 * DomainStr. The Clear overloads delete cookies by writing an already expired cookie under the
 * same key and domain. Listing and clearing all cookies of a scope uses only the cookies that came
 * with the request.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace WebHelper.Pages
{

    /// <summary>
    /// Cookie工具类
    /// </summary>
    public class Cookie
    {

        /// <summary>
        /// The value is copied from Utility.MainDomain once, when Cookie's statics are set up; a
        /// later assignment to Utility.MainDomain does not change it, so set both if the domain
        /// changes.
        /// </summary>
        public static string DomainStr = Utility.MainDomain;

        /// <summary>
        /// Cookie域
        /// </summary>
        public enum CookieDomain : int
        {
            /// <summary>
            /// 私有
            /// </summary>
            Private,
            /// <summary>
            /// 公有（用于单点登录）
            /// </summary>
            Public
        };

        /// <summary>
        /// 写Cookie
        /// </summary>
        /// <param name="cookieName">Cookie名字</param>
        /// <param name="cookieValue">Cookie值</param>
        public static void WriteCookie(string cookieName, string cookieValue)
        {
            // DateTime.MinValue is also HttpCookie's default Expires, which ASP.NET sends as a
            // session cookie with no expiry date.
            WriteCookie(CookieDomain.Private, cookieName, cookieValue, DateTime.MinValue);
        }

        /// <summary>
        /// 写Cookie
        /// </summary>
        /// <param name="cookieDomain">Cookie域</param>
        /// <param name="cookieName">Cookie名</param>
        /// <param name="cookieValue">Cookie值</param>
        public static void WriteCookie(CookieDomain cookieDomain, string cookieName, string cookieValue)
        {
            WriteCookie(cookieDomain, cookieName, cookieValue, DateTime.MinValue);
        }

        /// <summary>
        /// 带Cookie过期时间的写入
        /// </summary>
        /// <param name="cookieDomain">Cookie域</param>
        /// <param name="cookieName">Cookie名</param>
        /// <param name="cookieValue">Cookie值</param>
        /// <param name="days">Cookie有效时长(天)</param>
        public static void WriteCookie(CookieDomain cookieDomain, string cookieName, string cookieValue, int days)
        {
            // The expiry is counted from the server's local time. A negative days gives a past
            // date, so the browser drops the cookie.
            WriteCookie(cookieDomain, cookieName, cookieValue, DateTime.Now.AddDays(days));
        }

        /// <summary>
        /// 带Cookie过期时间的写入
        /// </summary>
        /// <param name="cookieDomain">Cookie域</param>
        /// <param name="cookieName">Cookie名</param>
        /// <param name="cookieValue">Cookie值</param>
        /// <param name="cookieExpire">Cookie有效期</param>
        public static void WriteCookie(CookieDomain cookieDomain, string cookieName, string cookieValue, DateTime cookieExpire)
        {

            cookieValue = HttpUtility.UrlEncode(cookieValue);
            // The key is the scope prefix plus the name: Public and "UserId" give "PublicUserId",
            // which is encoded and then lowercased to "publicuserid". GetCookie must build exactly
            // the same key, or the cookie can never be read back.
            cookieName = cookieDomain.ToString() + cookieName;
            cookieName = HttpUtility.UrlEncode(cookieName);

            HttpCookie cookie = new HttpCookie(cookieName.ToLower(), cookieValue);
            // The cookie is scoped to a domain chosen per scope by GetCookieDomain, so a Private
            // and a Public cookie with the same name never collide.
            cookie.Domain = GetCookieDomain(cookieDomain);
            // Expires is set unless it equals DateTime.Now to the tick. For the shorter overloads
            // it receives MinValue, which keeps the session-cookie default.
            if (!cookieExpire.Equals(DateTime.Now))
                cookie.Expires = cookieExpire;
            // The cookie goes onto the response only, so GetCookie in the same request still sees
            // the old request value.
            HttpContext.Current.Response.AppendCookie(cookie);
        }


        /// <summary>
        /// 通过Cookie名取得Cookie对象
        /// </summary>
        /// <param name="cookieName">Cookie名</param>
        /// <returns>Cookie对象</returns>
        public static string GetCookie(string cookieName)
        {
            // With a null default, a missing cookie returns null.
            return GetCookie(CookieDomain.Private, cookieName, null);
        }

        /// <summary>
        /// 通过Cookie名取得Cookie对象
        /// </summary>
        /// <param name="cookieName">Cookie名</param>
        /// <param name="defValue">Cookie不存在时的返回值（可选）</param>
        /// <returns>Cookie值</returns>
        public static string GetCookie(string cookieName, string defValue)
        {
            return GetCookie(CookieDomain.Private, cookieName, defValue);
        }

        /// <summary>
        /// 通过Cookie名取得Cookie对象
        /// </summary>
        /// <param name="cookieDomain">Cookie域（公有，私有）</param>
        /// <param name="cookieName">Cookie名</param>
        /// <param name="defValue">Cookie不存在时的返回值（可选）</param>
        /// <returns>Cookie对象</returns>
        public static string GetCookie(CookieDomain cookieDomain, string cookieName, string defValue)
        {
            //判断Cookie名是否存在
            if (string.IsNullOrEmpty(cookieName))
                return defValue;

            // Rebuilds the key the same way WriteCookie does: Private and "Cart" become
            // "privatecart".
            cookieName = cookieDomain.ToString() + cookieName;
            cookieName = cookieName.ToLower();
            cookieName = HttpUtility.UrlEncode(cookieName);

            //返回请求Cookie
            if (HttpContext.Current.Request.Cookies != null && HttpContext.Current.Request.Cookies[cookieName] != null)
            {
                // Decoding reverses the UrlEncode applied to the value in WriteCookie.
                return HttpUtility.UrlDecode(HttpContext.Current.Request.Cookies[cookieName].Value);
            }
            else
                return defValue;
        }

        /// <summary>
        /// 获取Cookie名列表
        /// </summary>
        public static List<string> GetCookieNames(CookieDomain cookieDomain)
        {
            List<string> ns = new List<string>();
            // Only cookies sent with the request are scanned, so cookies appended to the response
            // earlier in this request are not listed.
            foreach (string n in HttpContext.Current.Request.Cookies.AllKeys)
            {
                // The key must start with the lowercased scope name and be longer than it, so a
                // cookie named exactly "public" is skipped. The stripped name stays lowercase:
                // "publicuserid" yields "userid".
                if (n.StartsWith(cookieDomain.ToString().ToLower()) && n.Length > cookieDomain.ToString().Length)
                {
                    ns.Add(n.Substring(cookieDomain.ToString().Length));
                }
            }
            return ns;
        }

        /// <summary>
        /// 取得Cookie数量
        /// </summary>
        /// <returns></returns>
        public static int GetCookieCount(CookieDomain cookieDomain)
        {
            // Builds the full name list and counts it, so the rules of GetCookieNames apply.
            return GetCookieNames(cookieDomain).Count;
        }

        /// <summary>
        /// 删除Cookie
        /// </summary>
        /// <param name="cookiename">Cookie名</param>
        public static void Clear(string cookiename)
        {
            Clear(CookieDomain.Private, cookiename);
        }

        /// <summary>
        /// 删除Cookie
        /// </summary>
        /// <param name="cookieDomain"></param>
        /// <param name="cookiename"></param>
        public static void Clear(CookieDomain cookieDomain, string cookiename)
        {
            // This writes a null value under the same prefixed name and domain that WriteCookie
            // uses for this scope, already expired so that the browser drops it.
            WriteCookie(cookieDomain, cookiename, null, DateTime.Now.AddDays(-1));
        }

        /// <summary>
        /// 清除所有的Cookie
        /// </summary>
        public static void Clear(CookieDomain cookieDomain)
        {
            // Each listed name is written back through WriteCookie, which adds the scope prefix
            // again and lowercases it, giving the same key that was found in the request.
            foreach (string key in GetCookieNames(cookieDomain))
            {
                WriteCookie(cookieDomain, key, null, DateTime.Now.AddDays(-1));
            }
        }

        public static void Clear()
        {
            // Private cookies are expired first, then Public ones. Each pass writes one expired
            // cookie for every matching request cookie.
            Clear(CookieDomain.Private);
            Clear(CookieDomain.Public);
        }

        /// <summary>
        /// The domain must match the one used at write time, or a browser keeps the old cookie when
        /// Clear tries to overwrite it.
        /// </summary>
        public static string GetCookieDomain(CookieDomain cookiedomain)
        {
            switch (cookiedomain)
            {
                case CookieDomain.Private:
                    // A Private cookie is bound to the exact host of the request, so it is not
                    // shared between subdomains.
                    string host = HttpContext.Current.Request.Url.Host;
                    if (host == "user." + DomainStr)
                        host = "." + DomainStr;
                    return host;
                case CookieDomain.Public:
                    // The leading dot makes a Public cookie visible to the main domain and all its
                    // subdomains.
                    return "." + DomainStr;
                default:
                    // Reached only by a value cast to CookieDomain that matches no member; it is
                    // treated like Public.
                    return "." + DomainStr;
            }
        }

    }
}
