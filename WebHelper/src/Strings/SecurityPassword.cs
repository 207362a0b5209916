/*
 * Hashes a string twice: first SHA1 to uppercase hex, then MD5 of that hex text, returning the
 * 32-character uppercase MD5 hex string.
 */
using System;
using System.Web.Security;

namespace WebHelper.Strings
{
	/// <summary>
	///密码处理
	/// </summary>
    public class SecurityPassword
	{
		public static string GetSecurityPassword(string ConvertString)
		{
			string HashCode,addHashCode;
			HashCode= FormsAuthentication.HashPasswordForStoringInConfigFile(ConvertString,"SHA1");
			addHashCode = HashCode.Replace("-","");
			HashCode = FormsAuthentication.HashPasswordForStoringInConfigFile(addHashCode,"MD5");
			return HashCode;
		}
	}
}
