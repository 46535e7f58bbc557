using System;

/// <summary>
/// <see cref="string"/> 型データを扱うクラスです。
/// </summary>
public class JSONString : GalriVan.JSONValue<string>
{
	// -- コンストラクタ -- //
	
	/// <summary>
	/// <see cref="string"/> 型データを扱うクラスのコンストラクタです。
	/// </summary>
	public JSONString() : this(null,string.Empty){}
	
	/// <summary>
	/// <see cref="string"/> 型データを扱うクラスのコンストラクタです。
	/// </summary>
	/// <param name="value">値</param>
	public JSONString(string value) : this(null,value){}
	
	/// <summary>
	/// <see cref="string"/> 型データを扱うクラスのコンストラクタです。
	/// </summary>
	/// <param name="name">フィールド名</param>
	/// <param name="value">値</param>
	public JSONString(string name,string value) : base(name,value) {}

	// -- オブジェクト変換メソッド -- //
	
	/// <summary>
	/// データ文字列に変換します。
	/// </summary>
	/// <returns>データ文字列</returns>
	public override string ToString()
	{
		// value.ToString() throws on a null value. Quotes and backslashes in the value are not
		// escaped.
		if (string.IsNullOrEmpty(name))
			return string.Format("\"{0}\"",value.ToString());

		return string.Format("\"{0}\":\"{1}\"",name,value.ToString());
	}
	
	/// <summary>
	/// JSON記法のフィールド付文字列（書式付き）に変換します。
	/// </summary>
	/// <returns>JSON記法のフィールド付き文字列</returns>
	/// <param name="depth">配置の深さ</param>
	public override string ToFormatString(int depth)
	{
		string tabString = JSONFunction.GetDepthTab(depth);
		
		if (string.IsNullOrEmpty(name))
			return string.Format("{0}\"{1}\"",tabString,value.ToString());

		return string.Format("{0}\"{1}\":\"{2}\"",tabString,name,value.ToString());
	}
	
	// -- メソッド群 -- //

	/// <summary>
	/// 値の解析を行います。
	/// </summary>
	/// <param name="jsonValue">JSON記法の値文字列</param>
	/// <returns>ダブルクォーテーションを除いた文字列</returns>
	protected override string ParseValue(string jsonValue)
	{
		// Trim only removes leading and trailing quotes; quotes inside the value stay. Surrounding
		// whitespace is kept if there is no name.
		return jsonValue.Trim(new char[]{'"'});
	}
}
