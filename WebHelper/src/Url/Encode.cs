/*
 * Rewrites a URL for use as a parameter. Hyphens are first dropped from GUID-shaped values after
 * the '?'. The whole string is then URL-encoded and common punctuation decoded back, leaving
 * mainly other characters, such as non-ASCII text, percent-encoded.
 */
using System;
using System.Web;
using System.Text.RegularExpressions;

namespace WebHelper.Url
{
	/// <summary>
	/// Encode 的摘要说明。
	/// </summary>
	public class Encode
	{
        /// <summary>
        /// 对提交Url参数进行GUID和GB编码操作
        /// </summary>
        /// <param name="oldUrl">原始地址，由程序赋值得到</param>
        /// <returns>url(string)</returns>
		public static string EncodeUrl(string oldUrl)
		{
            string newUrl = EncodeGuid(oldUrl);
            newUrl = EncodeGBcode(newUrl);
			return newUrl;
		}

        /// <summary>
        /// 处理返回的URL中的GUID参数（只将GUID中的“-”去掉用于提高系统的性能）
        /// </summary>
        /// <param name="oldUrl">原始地址，由程序赋值得到</param>
        /// <returns>url(string)</returns>
        public static string EncodeGuid(string oldUrl)
        {
            string newUrl = oldUrl;
            Regex RepRe = new Regex(@"\w{8}-\w{4}-\w{4}-\w{4}-\w{12}");
            // Only URLs with a '?' after the first character are touched, and the search starts at
            // the '?', but each matched value is replaced everywhere in the URL.
            if (oldUrl.IndexOf("?") > 0)
            {
                MatchCollection MC = RepRe.Matches(oldUrl, oldUrl.IndexOf('?'));
                foreach (Match RepMa in MC)
                {
                    newUrl = newUrl.Replace(RepMa.Value, RepMa.Value.Replace("-", ""));
                }    
            }
            return newUrl;
        }

        /// <summary>
        ///对返回的URL编码，此编码为无框架使用GB2312编码
        ///当地址栏是IE5.0或IE4.0时，自动解码为GB2312编码
        /// </summary>
        /// <param name="oldUrl">原始地址，由程序赋值得到</param>
        /// <returns>url(string)</returns>
        public static string EncodeGBcode(string oldUrl)
        {
            string newUrl = System.Web.HttpContext.Current.Server.UrlEncode(oldUrl);
            // Each character here is restored by undoing its own encoding, and '%' comes last so
            // existing escapes survive: '%20' encodes to '%2520' and returns to '%20'. A space,
            // encoded as '+', becomes a literal space.
            string stritem = @" !""#$&'()*+,/:;<=>?@[\]^`{|}~%";    
            foreach (char item in stritem)
            {
                newUrl = newUrl.Replace(System.Web.HttpContext.Current.Server.UrlEncode(item.ToString()), item.ToString());
            }
            return newUrl;
        }
         
    }
}
