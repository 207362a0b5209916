/*
 * Applies an ordered list of substitution rules to a text. Each strReplace rule names a mode, a
 * source string and a target. Replace swaps the source for the target, Hide deletes the source,
 * and Limit blanks the whole result.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace WebHelper.Strings
{
	/// <summary>
	/// 替换字符
	/// </summary>
	public class setReplace
	{
		public enum ReplaceMode
		{
			Replace,
			Hide,
			Limit
		}

        public static string ReplaceAs(string sourceText, List<strReplace> l)
        {
            string ret = sourceText;
            foreach (strReplace item in l)
            {
                // Presence is tested against the original text, not the partly rewritten one, so a
                // rule whose source appears only after an earlier rule's change is skipped.
                if (sourceText.IndexOf(item.SourceTextCode) >= 0)
                {
                    switch (item.ReplaceMode)
                    {
                        case ReplaceMode.Hide:
                        // Any mode value not listed falls through to Hide's deletion.
                        default:
                            ret = ret.Replace(item.SourceTextCode, string.Empty);
                            break;
                        case ReplaceMode.Replace:
                            ret = ret.Replace(item.SourceTextCode, item.TargetTextCode);
                            break;
                        case ReplaceMode.Limit:
                            ret = string.Empty;
                            break;
                    }
                    // Once the result is empty, whether from Limit or from deleting everything,
                    // processing stops and an empty string is returned.
                    if (ret == string.Empty || ret == null) return string.Empty;
                }
            }
            return ret;
        }
	}

    /// <summary>
    /// Plain rule holder read by ReplaceAs; the parameterless constructor leaves the mode as
    /// Replace and both strings null.
    /// </summary>
    public class strReplace
    {
        private setReplace.ReplaceMode _replacemode;
        private string _sourcetextcode;
        private string _targettextcode;
        public strReplace()
        {
        }

        public strReplace(setReplace.ReplaceMode ReplaceMode, string SourceTextCode, string TargetTextCode)
        {
            this._replacemode = ReplaceMode;
            this._sourcetextcode = SourceTextCode;
            this._targettextcode = TargetTextCode;
        }

        public setReplace.ReplaceMode ReplaceMode
        {
            get { return _replacemode; }
            set { _replacemode = value; }
        }

        public string SourceTextCode
        {
            get { return _sourcetextcode; }
            set { _sourcetextcode = value; }
        }

        public string TargetTextCode
        {
            get { return _targettextcode; }
            set { _targettextcode = value; }
        }
    }
}
