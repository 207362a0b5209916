/*
 * Formatting helpers for data-binding expressions that turn a bound field value into display text:
 * a formatted string whose result can be URL-encoded, a truncated string, text chosen by a
 * boolean, a negated boolean, or a zero-padded number. Each method is static and works only on its
 * arguments, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Web;
using WebHelper.Url;

namespace WebHelper.Data
{
    /// <summary>
    /// 主要用户GridView或Repeater中数据的绑定字符串处理
    /// </summary>
    public class Binds
    {
        /// <summary>
        /// 格式化文本并处理相应的Url，格式化出来的Url路径将自动编码为Url安全字符串
        /// </summary>
        /// <param name="format">格式化字符串</param>
        /// <param name="args">格式化参数</param>
        /// <returns>格式化字符串</returns>
        public static string Eval(string format, params object[] args)
        {
            // Passes true, so this overload always URL-encodes the formatted result.
            return Eval(format, true, args);
        }

        /// <summary>
        /// 格式化文本并处理相应的Url，格式化出来的Url路径将自动编码为Url安全字符串
        /// </summary>
        /// <param name="format">格式化字符串</param>
        /// <param name="args">格式化参数</param>
        /// <param name="encodeUrl">是否编码路径为URL安全字符串</param>
        /// <returns>格式化字符串</returns>
        public static string Eval(string format, bool encodeUrl, params object[] args)
        {
            // Each argument becomes a string before formatting, so a specifier such as {0:N2} or
            // {0:yyyy} gets a string and has no effect; only placeholder position and alignment
            // apply.
            List<string> list = new List<string>();
            foreach (object arg in args)
            {
                // A null argument becomes an empty string, so its placeholder renders as nothing
                // instead of failing.
                if (arg == null)
                    list.Add(string.Empty);
                else
                    list.Add(arg.ToString());
            }
            // Encoding runs on the whole formatted result, so the literal text in format is
            // encoded along with the inserted values.
            if (encodeUrl)
                return Encode.EncodeUrl(string.Format(format, list.ToArray()));
            else
                return string.Format(format, list.ToArray());
        }

        /// <summary> 
        /// 截取字段指定的字符长度
        /// </summary>
        /// <param name="obj">原字符串</param>
        /// <param name="length">截取的长度</param>
        /// <returns>截取的子串</returns>
        public static string GetPartString(object obj, int length)
        {
            // Only text longer than length is cut, and three dots are added after it: "abcdef"
            // with length 3 gives "abc...", six characters. Text of exactly length characters
            // comes back unchanged, and a null obj throws.
            if (obj.ToString().Length > length)
            {
                return obj.ToString().Remove(length) + "...";
            }
            else
            {
                return obj.ToString();
            }
        }

        /// <summary>
        /// 根据 Bool 结果的文本
        /// </summary>
        /// <param name="obj">值</param>
        /// <param name="trueValue">为真时返回的字符</param>
        /// <param name="falseValue">为假时返回的字符</param>
        /// <returns>文本</returns>
        public static string SetTextByBool(object obj, string trueValue, string falseValue)
        {
            // Convert.ToBoolean returns false for null, treats any non-zero number as true, and
            // accepts strings only if they read "True" or "False" in any case; other strings throw
            // FormatException.
            if (Convert.ToBoolean(obj))
                return trueValue;
            else
                return falseValue;
        }

        /// <summary>
        /// 取反值
        /// </summary>
        /// <param name="obj">原值</param>
        /// <returns>反值</returns>
        public static bool Reversed(object obj)
        {
            // Uses the same conversion as SetTextByBool, so a null value gives true.
            return !Convert.ToBoolean(obj);
        }

        /// <summary>
        /// 根据数字补足0的个数
        /// </summary>
        /// <param name="obj">原数字</param>
        /// <param name="count">补足数量</param>
        /// <returns>补足后的数字</returns>
        public static string GetBillID(object obj, int count)
        {
            // Pads on the left with zeros and never truncates: 42 with count 5 gives "00042",
            // while 123456 with count 5 stays "123456".
            string r = obj.ToString();
            while (r.Length < count)
            {
                r = "0" + r;
            }
            return r;
        }

    }
}
