/// <summary>
/// <see cref="bool"/> 型データを扱うクラスです。
/// </summary>
public class JSONBool : GalriVan.JSONValue<bool>
{
	// -- コンストラクタ -- //
	
	/// <summary>
	/// <see cref="bool"/> 型データを扱うクラスのコンストラクタです。
	/// </summary>
	public JSONBool() : this(null,false){}
	
	/// <summary>
	/// <see cref="bool"/> 型データを扱うクラスのコンストラクタです。
	/// </summary>
	/// <param name="value">値</param>
	public JSONBool(bool value) : this(null,value){}
	
	/// <summary>
	/// <see cref="bool"/> 型データを扱うクラスのコンストラクタです。
	/// </summary>
	/// <param name="name">フィールド名</param>
	/// <param name="value">値</param>
	public JSONBool(string name,bool value) : base(name,value) {}

	// -- メソッド群 -- //
	
	/// <summary>
	/// 値の解析を行います。
	/// </summary>
	/// <param name="jsonValue">JSON記法の値文字列</param>
	/// <returns>真偽値</returns>
	protected override bool ParseValue (string jsonValue)
	{
		// bool.Parse accepts "true" and "false" in any case and throws on other text, such as a
		// quoted value.
		return bool.Parse(jsonValue);
	}
}
