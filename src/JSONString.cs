using System;
using System.Text.RegularExpressions;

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

	// -- プロパティ -- //
	
	/// <summary>
	/// バックスラッシュとダブルクォーテーションをエスケープした値を取得します。
	/// </summary>
	private string escapedValue
	{
		get
		{
			// A null value throws.
			return value.Replace("\\","\\\\").Replace("\"","\\\"");
		}
	}

	// -- オブジェクト変換メソッド -- //
	
	/// <summary>
	/// データ文字列に変換します。
	/// </summary>
	/// <returns>データ文字列</returns>
	public override string ToString()
	{
		if (string.IsNullOrEmpty(name))
			return string.Format("\"{0}\"",escapedValue);

		return string.Format("\"{0}\":\"{1}\"",name,escapedValue);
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
			return string.Format("{0}\"{1}\"",tabString,escapedValue);

		return string.Format("{0}\"{1}\":\"{2}\"",tabString,name,escapedValue);
	}
	
	// -- メソッド群 -- //

	/// <summary>
	/// 値の解析を行います。
	/// </summary>
	/// <param name="jsonValue">JSON記法の値文字列</param>
	/// <returns>ダブルクォーテーションを除いた文字列</returns>
	protected override string ParseValue(string jsonValue)
	{
		// Only the enclosing quotes are removed, and escape sequences such as \" are decoded.
		jsonValue = JSONFunction.TrimJSON(jsonValue);
		return Regex.Unescape(jsonValue.Substring(1,jsonValue.Length - 2));
	}
}
