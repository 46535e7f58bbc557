/// <summary>
/// <see cref="int"/> 型データを扱うクラスです。
/// </summary>
public class JSONInt : GalriVan.JSONValue<int>
{
	// -- コンストラクタ -- //
	
	/// <summary>
	/// <see cref="int"/> 型データを扱うクラスのコンストラクタです。
	/// </summary>
	public JSONInt() : this(null,0){}
	
	/// <summary>
	/// <see cref="int"/> 型データを扱うクラスのコンストラクタです。
	/// </summary>
	/// <param name="value">値</param>
	public JSONInt(int value) : this(null,value){}
	
	/// <summary>
	/// <see cref="int"/> 型データを扱うクラスのコンストラクタです。
	/// </summary>
	/// <param name="name">フィールド名</param>
	/// <param name="value">値</param>
	public JSONInt(string name,int value) : base(name,value) {}

	// -- メソッド群 -- // 
	
	/// <summary>
	/// 値の解析を行います。
	/// </summary>
	/// <param name="jsonValue">JSON記法の値文字列</param>
	/// <returns>整数値</returns>
	protected override int ParseValue(string jsonValue)
	{
		// int.Parse throws on decimals, on quoted text and on values outside the int range.
		return int.Parse(jsonValue);
	}
}
