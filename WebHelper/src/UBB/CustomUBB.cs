/*
 * Plain data object describing a custom UBB entry; every property is backed by its own private
 * field and is read or written with no checks or side effects.
 */
using System;



namespace WebHelper.UBB
{
	/// <summary>
	/// 用于表示自定义UBB的实体对象。
	/// </summary>
	public class CustomUBB
	{
        /// <summary>
        /// Leaves ID as Guid.Empty, IsDel false, Params and Nest 0, and every string null until
        /// set.
        /// </summary>
        public CustomUBB()
		{
		}
		
		#region 实体字段 
	private Guid _id;
	public Guid ID
	{
		get{ return _id; }
		set{ _id = value; }
	}		
	private bool _isdel;
	public bool IsDel
	{
		get{ return _isdel; }
		set{ _isdel = value; }
	}		
	private string _tag;
	public string Tag
	{
		get{ return _tag; }
		set{ _tag = value; }
	}		
	private string _icon;
	public string Icon
	{
		get{ return _icon; }
		set{ _icon = value; }
	}		
	private string _example;
	public string Example
	{
		get{ return _example; }
		set{ _example = value; }
	}		
	private int _params;
	public int Params
	{
		get{ return _params; }
		set{ _params = value; }
	}		
	private int _nest;
	public int Nest
	{
		get{ return _nest; }
		set{ _nest = value; }
	}		
	private string _explanation;
	public string Explanation
	{
		get{ return _explanation; }
		set{ _explanation = value; }
	}		
	private string _replacement;
	public string Replacement
	{
		get{ return _replacement; }
		set{ _replacement = value; }
	}		
	private string _paramsdescript;
	public string Paramsdescript
	{
		get{ return _paramsdescript; }
		set{ _paramsdescript = value; }
	}		
	private string _paramsdefvalue;
	public string Paramsdefvalue
	{
		get{ return _paramsdefvalue; }
		set{ _paramsdefvalue = value; }
	}		
    #endregion
	}
}
