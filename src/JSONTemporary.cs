/// <summary>
/// JSON文字列を一時的に保持するクラスです。
/// 文字列から直接解析値に変換することができます。
/// </summary>
class JSONTemporary : GalriVan.JSONValue<string>
{
	/// <summary>
	/// テキストデータ
	/// </summary>
	private readonly string jsonText;

	/// <summary>
	/// JSON文字列を一時的に保持するクラスのコンストラクタです。
	/// </summary>
	/// <param name="jsonText">JSONデータ</param>
	public JSONTemporary(string jsonText)
	{
		this.jsonText = jsonText;

		// This parses the text once as a raw value, taking a name if one is present. Each To
		// method then parses the stored text again.
		FromString(jsonText);
	}
	
	/// <summary>
	/// <see cref="JSONObject"/> を取得します。
	/// </summary>
	/// <returns><see cref="JSONObject"/></returns>
	public JSONObject ToJSONObject()
	{
		JSONObject jsonObj = new JSONObject();
		// Text that is not an object body makes Analyze's behaviour, not this method, decide the
		// result.
		jsonObj.FromString(jsonText);
		return jsonObj;
	}
	
	/// <summary>
	/// <see cref="JSONArray"/> を取得します。
	/// </summary>
	/// <returns><see cref="JSONArray"/></returns>
	public JSONArray ToJSONArray()
	{
		JSONArray jsonArray = new JSONArray();
		jsonArray.FromString(jsonText);
		return jsonArray;
	}
	
	/// <summary>
	/// <see cref="JSONInt"/> を取得します。
	/// </summary>
	/// <returns><see cref="JSONInt"/></returns>
	public JSONInt ToJSONInt()
	{
		JSONInt jsonInt = new JSONInt();
		// A quoted or non-integer value makes int.Parse throw.
		jsonInt.FromString(jsonText);
		return jsonInt;
	}
	
	/// <summary>
	/// <see cref="JSONFloat"/> を取得します。
	/// </summary>
	/// <returns><see cref="JSONFloat"/></returns>
	public JSONFloat ToJSONFloat()
	{
		JSONFloat jsonFloat = new JSONFloat();
		jsonFloat.FromString(jsonText);
		return jsonFloat;
	}
	
	/// <summary>
	/// <see cref="JSONBool"/> を取得します。
	/// </summary>
	/// <returns><see cref="JSONBool"/></returns>
	public JSONBool ToJSONBool()
	{
		JSONBool jsonBool = new JSONBool();
		jsonBool.FromString(jsonText);
		return jsonBool;
	}
	
	/// <summary>
	/// <see cref="JSONString"/> を取得します。
	/// </summary>
	/// <returns><see cref="JSONString"/></returns>
	public JSONString ToJSONString()
	{
		JSONString jsonString = new JSONString();
		jsonString.FromString(jsonText);
		return jsonString;
	}

	/// <summary>
	/// 値を解析せずにそのまま返します。
	/// </summary>
	/// <param name="jsonValue">JSON記法の値文字列</param>
	/// <returns>JSON記法の値文字列</returns>
	protected override string ParseValue(string jsonValue)
	{
		// The text is kept as-is so it can be re-parsed later as any type.
		return jsonValue;
	}
}
