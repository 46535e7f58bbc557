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
		// JSON always writes a dot for decimals, whatever the current culture.
		return float.Parse(jsonValue,System.Globalization.CultureInfo.InvariantCulture);
	}
}
