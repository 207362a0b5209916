/*
 * Converts loosely typed input, usually strings passed as object, into ints, floats, bools, Guids,
 * dates and lists. The numeric, Guid and date converters return a caller-supplied or fixed default
 * when the input is null or does not match, instead of throwing. The list splitters and the
 * one-argument StrToInt all funnel through StrToInt(object, int), and GuidToStr relies on
 * StrToGuid, so a change to those core converters reaches their callers. GetSafeInputStr is a
 * separate HTML path: it encodes the text and then re-enables a small set of formatting tags.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;

namespace WebHelper.Strings
{
    public class Converts
    {
        /// <summary>
        /// 取整型数组集合
        /// </summary>
        public static List<int> GetIntList(string strValue, char ch)
        {
            // Each piece goes through StrToInt with default 0, so empty or non-numeric pieces
            // become 0; "1,,x,3" split on ',' gives [1, 0, 0, 3], and an empty input gives [0].
            string[] str = strValue.Split(ch);
            List<int> list = new List<int>();
            foreach (string s in str)
            {
                list.Add(StrToInt(s));
            }
            return list;
        }

        public static List<string> GetStringList(string strValue, char ch)
        {
            // Pieces are kept exactly as split, empty ones included; "a,,b" gives ["a", "", "b"].
            string[] str = strValue.Split(ch);
            List<string> list = new List<string>();
            foreach (string s in str)
            {
                list.Add(s);
            }
            return list;
        }

        public static bool StrToBool(object strValue)
        {
            string sValue = strValue.ToString();
            // Only "true" in any letter case, or exactly "1", yields true; "yes", " 1" and "0" all
            // yield false.
            if (sValue.ToLower() == "true" || sValue == "1") return true;
            else return false;
        }

        /// <summary>
        /// 获取输入的安全的字符串
        /// </summary>
        public static string GetSafeInputStr(object strValue)
        {
            if (strValue != null)
            {
                // Encoding first and then restoring only the exact lowercase bold and italic tags
                // lets those four through while everything else stays escaped; "<b>hi</b><script>"
                // becomes "<b>hi</b>&lt;script&gt;", and "<B>" or "<b class='x'>" stays encoded.
                StringBuilder sb = new StringBuilder(HttpUtility.HtmlEncode(strValue.ToString()));
                sb.Replace("&lt;b&gt;", "<b>");
                sb.Replace("&lt;/b&gt;", "</b>");
                sb.Replace("&lt;i&gt;", "<i>");
                sb.Replace("&lt;/i&gt;", "</i>");
                return sb.ToString();
            }
            else
                return null;
        }

        /// <summary>
        /// 将字符串转整型
        /// </summary>
        /// <param name="strValue">传入的字符串</param>
        /// <returns>转换后的int型</returns>
        public static int StrToInt(object strValue)
        {
            // Delegates with 0 as the default, so invalid input and a genuine "0" look the same to
            // the caller.
            return StrToInt(strValue, 0);
        }

        /// <summary>
        /// 将Guid型转换为字符串
        /// </summary>
        public static string GuidToStr(object strValue)
        {
            // A non-null value is parsed by StrToGuid, which falls back to Guid.Empty on bad
            // input, and is then formatted as 32 hex digits without hyphens in upper case.
            if (strValue != null)
                return StrToGuid(strValue.ToString()).ToString("N").ToUpper();
            else
            {
                return Guid.Empty.ToString("N");
            }
        }

        /// <summary>
        /// 将字符串转换为整型
        /// </summary>
        /// <param name="strValue">传入的字符串</param>
        /// <param name="defValue">默认值</param>
        /// <returns>转换后的int型</returns>
        public static int StrToInt(object strValue, int defValue)
        {
            // 当输入值无效或不能转化为INT时返回缺省的默认值 defValue
            if (strValue == null || strValue.ToString() == string.Empty || strValue.ToString().Length > 10)
            {
                return defValue;
            }
            else
            {
                string strIn = strValue.ToString();
                string pInt0 = strIn[0].ToString();

                // Ten-character inputs are screened before parsing so Convert.ToInt32 cannot
                // overflow. A leading digit above 1 means at least 2000000000 and is rejected, so
                // "2147483647" returns defValue even though it fits in an int, while "1999999999"
                // parses. A ten-character input whose first character is not a digit, such as
                // "-123456789", is rejected too, which limits negatives to nine digits.
                if (strIn.Length == 10 && Valids.IsNumber(pInt0) && int.Parse(pInt0) > 1)
                {
                    //如果输入为大于等于20亿就认为无效
                    return defValue;
                }
                else if (strIn.Length == 10 && !Valids.IsNumber(pInt0))
                {
                    //如果输入长度等于10,且首位的值不是数字,也认为无效
                    return defValue;
                }

                int intValue = defValue;
                if (strValue != null)
                {
                    // Only an optional minus followed by digits passes; "12a", " 12" and "+5" keep
                    // defValue.
                    bool IsInt = new Regex(@"^[-]?[0-9]+$").IsMatch(strValue.ToString());
                    if (IsInt)
                    {
                        intValue = Convert.ToInt32(strValue);
                    }
                }
                return intValue;
            }
        }


        /// <summary>
        /// 将输入的字符串转换为float型
        /// </summary>
        /// <param name="strValue">输入的字符串</param>
        /// <param name="defValue">默认值</param>
        /// <returns>转换后的float型</returns>
        public static float StrToFloat(object strValue, float defValue)
        {
            // 当输入值无效或不能转化为FLOAT时返回缺省的默认值 defValue
            if (strValue == null || strValue.ToString().Length > 10)
            {
                return defValue;
            }
            float intValue = defValue;
            if (strValue != null)
            {
                // The lookahead requires at least one digit, and the first character must be a
                // minus or a digit. So "-.5" and "3." pass, while ".5", "1e5" and "-" keep
                // defValue. The earlier length cap of 10 counts the sign and the point.
                bool IsFloat = new Regex(@"^(?=.*[0-9])([-]|[0-9])[0-9]*(\.[0-9]*)?$").IsMatch(strValue.ToString());
                if (IsFloat)
                {
                    intValue = Convert.ToSingle(strValue);
                }
            }
            return intValue;
        }

        /// <summary>
        /// 将字符型转换为GUID
        /// </summary>
        /// <param name="strValue">字符型值</param>
        /// <returns>Guid型</returns>
        public static Guid StrToGuid(object strValue)
        {
            if (strValue == null) return Guid.Empty;
            try
            {
                // Any string the Guid constructor rejects, such as "abc", is caught and mapped to
                // Guid.Empty, so callers cannot tell bad input from an empty Guid.
                return new Guid(strValue.ToString());
            }
            catch
            {
                return Guid.Empty;
            }
        }

        /// <summary>
        /// 将字符串转为日期型
        /// </summary>
        /// <param name="strValue">字符串</param>
        /// <param name="defValue">默认日期</param>
        /// <returns>转换后的日期</returns>
        public static DateTime StrToDateTime(object strValue, DateTime defValue)
        {
            if (strValue == null) return defValue;
            DateTime dtValue;
            // TryParse uses the current culture's date formats, so the same text can parse
            // differently under different cultures; text it cannot parse returns defValue.
            if (DateTime.TryParse(strValue.ToString(), out dtValue)) return dtValue;
            else return defValue;
        }
    }
}
