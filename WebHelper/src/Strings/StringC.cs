/*
 * String helpers for display. One wraps every occurrence of a keyword in a coloured font tag. The
 * other shortens text to a width where wide characters count double, adding an ellipsis when cut.
 */
using System;
using System.Text;
using System.Web;

namespace WebHelper.Strings
{
	/// <summary>
	/// StringC 的摘要说明。
	/// </summary>
	public class StringC
	{
        /// <summary>
        /// 高亮关键字
        /// </summary>
        /// <param name="m_String">要搜索的主字符串</param>
        /// <param name="m_Keywords">要搜索的关键字</param>
        /// <param name="m_Color">关键字显示颜色</param>
        /// <returns></returns>
        public static string HighlightKeyword(string m_String, string m_Keywords, string m_Color)
        {
            // Null text or keyword is treated as empty, and an empty keyword returns the text
            // unchanged.
            m_String = m_String == null ? "" : m_String;
            m_Keywords = m_Keywords == null ? "" : m_Keywords;
            if (m_Keywords != "")
            {				
                if (!m_Color.StartsWith("#"))
                {
                    m_Color = "#" + m_Color;
                }
                // The colour is normalised to seven characters: '#f00' is padded to '#f00000' and
                // uppercased to '#F00000'.
                m_Color = m_Color.PadRight(7, '0').ToUpper();
                // Replace is case-sensitive and ordinal, so only exact matches of the keyword are
                // wrapped.
                m_String = m_String.Replace(m_Keywords, "<font color=\"" + m_Color + "\">" + m_Keywords + "</font>");
            }
            return m_String;
        }
        /// <summary>
        /// 高亮关键字(此方法为重载方法)
        /// </summary>
        /// <param name="m_String">要搜索的主字符串</param>
        /// <param name="m_Keywords">要搜索的关键字</param>
        /// <param name="m_Color">关键字显示颜色</param>
        /// <returns></returns>
        public static string HighlightKeyword(string m_String, string m_Keywords, string m_Color, int m_Nums, int m_totleNums)
        {
            return HighlightKeyword(m_String, m_Keywords, m_Color);
        }

		/// <summary>
        ///截取摘要
        ///为了解决字符的全半角问题，转换为ASCII吗(在WINDOWS下可读写范围为0-127)
        ///当ASCII码为问号的时候为多字节的（中文,全角的字符）
        /// </summary>
        /// <param name="inputString"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string Left(string inputString, int len)
        {
            ASCIIEncoding ascii = new ASCIIEncoding();

            Int32 tempLen = 0;

            string tempString = "";

            // ASCIIEncoding turns every non-ASCII character into '?' (byte 63), so such
            // characters, and literal question marks, count as width 2.
            byte[] s = ascii.GetBytes(inputString);

            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == 63)
                {
                    tempLen += 2;
                }
                else
                {
                    tempLen += 1;
                }
                // Stops before the character that would exceed len: with len 4, 'ab' plus two
                // Chinese characters counts 1, 2, 4, 6, keeping 'ab' and the first Chinese
                // character.
                if (tempLen > len)
                    break;
                try
                {
                    tempString += inputString.Substring(i, 1);
                }
                catch
                {
                    break;
                }
            }
            //如果截过则加上半个省略号
            byte[] mybyte = System.Text.Encoding.Default.GetBytes(inputString);
            // The ellipsis test counts bytes in the system default encoding, apart from the width
            // count above, so its result depends on the server's code page.
            if (mybyte.Length > len)
                tempString += "…";

            return tempString;
        }
	}
}
