/*
 * Checks strings against anchored regular expressions: digits only, or a dotted IPv4 address.
 */
using System;
using System.Text.RegularExpressions;

namespace WebHelper.Strings
{
	/// <summary>
	/// 字符串验证
	/// </summary>
	public class Valids
	{
		/// <summary>
		/// 判断是否为数字（只含0-9）
		/// </summary>
		public static bool IsNumber(string strNumber)
		{
			return new Regex(@"^[0-9]+$").IsMatch(strNumber);
		}

		/// <summary>
		/// 判断是否为IPv4地址（如 192.168.0.1）
		/// </summary>
		public static bool IsIP(string ip)
		{
			// Each octet is capped at 255, so 256 fails while 01 or 001 passes.
			return new Regex(@"^((25[0-5]|2[0-4][0-9]|[01]?[0-9]?[0-9])\.){3}(25[0-5]|2[0-4][0-9]|[01]?[0-9]?[0-9])$").IsMatch(ip);
		}
	}
}
