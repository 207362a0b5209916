/*
 * Assorted page utilities. They cover a reversible text substitution for storing strings, a
 * redirect to an error page, and a formatter from seconds to text. They also replace a few
 * characters with HTML entities and check that a virtual path maps to an existing file.
 */
using System;
using System.Web;

namespace WebHelper.Strings
{
	/// <summary>
	/// SysInfo 的摘要说明。
	/// </summary>
	public class SysInfo
	{
		//编码成效数据库SQL语句字符串
		public static string EncodeString(string Str)
		{
			if (Str != null && Str != "")
			{
                // '&' is escaped first so that the entities added by the following replacements
                // are not escaped again; all replacements are case-sensitive.
                Str = Str.Replace("&", "&amp;");	//  & --> &amp;　　
                Str = Str.Replace("'", "&#39;");	//  ' --> &#39;　　
                Str = Str.Replace("\"", "&#34;");	//  " --> &#34
				Str = Str.Replace("where", "wh&#101;re");
				Str = Str.Replace("select", "sel&#101;ct");
				Str = Str.Replace("insert", "$1ns&#101;rt");
				Str = Str.Replace("create", "$1r&#101;ate");
				Str = Str.Replace("drop", "$1ro&#112;");
				Str = Str.Replace("delete", "$1el&#101;te");
				Str = Str.Replace("update", "$1p&#100;ate");
				Str = Str.Replace("or", "$1o&#114;");
			}
			else Str = "";
			return Str;
		}
		//解码成效数据库SQL语句字符串
		public static string UncodeString(string Str)
		{
			if (Str != null && Str != "")
			{
                // Restoring '&' last keeps input that already held entities intact: a stored
                // '&amp;#39;' does not match '&#39;', so it becomes '&#39;' again rather than a
                // quote.
                Str = Str.Replace("&#39;", "'");
                Str = Str.Replace("&#34;", "\"");
				Str = Str.Replace("wh&#101;re", "where");
				Str = Str.Replace("sel&#101;ct", "select");
				Str = Str.Replace("$1ns&#101;rt", "insert");
				Str = Str.Replace("$1r&#101;ate", "create");
				Str = Str.Replace("$1ro&#112;", "drop");
				Str = Str.Replace("$1el&#101;te", "delete");
				Str = Str.Replace("$1p&#100;ate", "update");
				Str = Str.Replace("$1o&#114;", "or");
                Str = Str.Replace("&amp;", "&");
			}
			else Str = "";
			return Str;
		}

		/// <summary>
		/// 出错处理过程
		/// m_ErrorID：出错类别的ID（写在ErrorInfo.xml中）
		/// m_type：类型，1代表返回前面页面，2代表返回首页
		/// </summary>
        public static void Error(int m_ErrorID, int m_type)
        {

            string url = HttpContext.Current.Request.Url.ToString() == null ? "" : HttpContext.Current.Request.Url.ToString();
            if (m_type == 1)
            {
                // Type 1 adds the current URL, URL-encoded, as backurl; any other type sends only
                // the error id.
                HttpContext.Current.Response.Redirect("/Error.aspx?id=" + m_ErrorID + "&backurl=" + HttpUtility.UrlEncode(url));
            }
            else
            {
                HttpContext.Current.Response.Redirect("/Error.aspx?id=" + m_ErrorID);
            }

        }

        //秒数转化为时间
        public static string ConvertToTime(string m_second)
        {
            int m_s = 0;
            try
            {
                // An unparsable or null value leaves 0, giving '0秒'.
                m_s = int.Parse(m_second);
            }
            catch { }
            // The boundaries are inclusive: 60 stays '60秒', 3600 gives '60分0秒', and 3725 gives
            // '1小时2分5秒'.
            if (m_s <= 60)
            {
                return m_s.ToString() + "秒";
            }
            else if (m_s <= 3600)
            {
                return Convert.ToString(m_s / 60) + "分" + Convert.ToString(m_s % 60) + "秒";
            }
            else
            {
                return Convert.ToString(m_s / 3600) + "小时" + Convert.ToString(((m_s % 3600) / 60)) + "分" + Convert.ToString(m_s % 60) + "秒";
            }
        }



        //替换字符中的有影响数据库操作的字符---VBScript的，暂时用到
        public static string replaceStr(string str)
        {
            if (str != string.Empty)
            {
                // Only quotes, spaces and angle brackets are replaced, and an empty string returns
                // empty.
                str = str.Replace("\"", "&quot;");
                str = str.Replace("'", "&acute;");
                str = str.Replace(" ", "&nbsp;");
                str = str.Replace("<", "&lt;");
                str = str.Replace(">", "&gt;");
                return str;
            }
            else return "";
        }



        /// <summary>
        /// 判断服务器是否存在某个文件
        /// </summary>
        /// <param name="m_filename">相对路径如"/ieee/temp/r.aspx"</param>
        /// <returns></returns>
        public static bool FileExists(string m_filename)
        {
            try
            {
                // MapPath resolves the virtual path under the application; any exception from
                // mapping or from FileInfo, such as for an invalid path, returns false.
                System.IO.FileInfo fi = new System.IO.FileInfo(HttpContext.Current.Server.MapPath(m_filename));
                return fi.Exists;
            }
            catch
            {
                return false;
            }
        }
	}
}
