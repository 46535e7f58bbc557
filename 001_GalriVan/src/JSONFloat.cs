/// <summary>
/// <see cref="float"/> 型データを扱うクラスです。
/// </summary>
public class JSONFloat : GalriVan.JSONValue<float>
{
	// -- コンストラクタ -- //
	
	/// <summary>
	/// <see cref="float"/> 型データを扱うクラスのコンストラクタです。
	/// </summary>
	public JSONFloat() : this(null,0f){}
	
	/// <summary>
	/// <see cref="float"/> 型データを扱うクラスのコンストラクタです。
	/// </summary>
	/// <param name="value">値</param>
	public JSONFloat(float value) : this(null,value){}
	
	/// <summary>
	/// <see cref="float"/> 型データを扱うクラスのコンストラクタです。
	/// </summary>
	/// <param name="name">フィールド名</param>
	/// <param name="value">値</param>
	public JSONFloat(string name,float value) : base(name,value) {}

	// -- メソッド群 -- //
	
	/// <summary>
	/// 値の解析を行います。
	/// </summary>
	/// <param name="jsonValue">JSON記法の値文字列</param>
	/// <returns>浮動小数点数</returns>
	protected override float ParseValue (string jsonValue)
	{
		// float.Parse follows the current culture, so text like "1.5" can fail or be misread under
		// a locale that uses a comma for decimals.
		return float.Parse(jsonValue);
	}
}
