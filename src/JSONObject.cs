using System;

/// <summary>
/// JSONオブジェクトを扱うクラスです。
/// </summary>
public class JSONObject : GalriVan.JSONData
{
	// -- フィールド変数 -- //
	
	/// <summary>
	/// JSONオブジェクトが持つデータリストです。
	/// </summary>
	private readonly JSONObjectChildren children;

	// -- コンストラクタ -- //
	
	/// <summary>
	/// JSONオブジェクトを扱うクラスのコンストラクタです。
	/// </summary>
	public JSONObject() : this(new GalriVan.JSONData[]{}){}
	
	/// <summary>
	/// JSONオブジェクトを扱うクラスのコンストラクタです。
	/// </summary>
	/// <param name="fields">オブジェクトに登録するデータ</param>
	public JSONObject(params GalriVan.JSONData[] fields) : this(null,fields){}
	
	/// <summary>
	/// JSONオブジェクトを扱うクラスのコンストラクタです。
	/// </summary>
	/// <param name="name">オブジェクト名</param>
	/// <param name="fields">オブジェクトに登録するデータ</param>
	public JSONObject(string name,params GalriVan.JSONData[] fields)
	{
		this.name = name;
		children = new JSONObjectChildren(this);
		
		// A null fields argument is allowed here and gives an empty object.
		if (fields != null)
		{
			foreach (GalriVan.JSONData field in fields)
				Add (field);
		}
	}

	// -- プロパティ -- //
	
	/// <summary>
	/// 子フィールドの要素名を取得します。
	/// </summary>
	public string[] fieldNames
	{
		get
		{
			// Dictionary order is not guaranteed in general, so the order of the names should not
			// be relied on.
			return children.fieldNames;
		}
	}

	// -- 値取得メソッド群 -- //
	
	/// <summary>
	/// 指定したフィールド名から <see cref="JSONObject"/> を取得します。
	/// </summary>
	/// <param name="objName">フィールド名</param>
	/// <returns>指定したフィールド名の <see cref="JSONObject"/></returns>
	public JSONObject GetObj(string objName)
	{
		// A missing name logs a message and rethrows KeyNotFoundException; a wrong type throws
		// InvalidCastException.
		return (JSONObject)children[objName];
	}
	
	/// <summary>
	/// 指定したフィールド名から <see cref="JSONArray"/> を取得します。
	/// </summary>
	/// <param name="arrayName">フィールド名</param>
	/// <returns>指定したフィールド名の <see cref="JSONArray"/></returns>
	public JSONArray GetArray(string arrayName)
	{
		return (JSONArray)children[arrayName];
	}
	
	/// <summary>
	/// 指定したフィールド名から <see cref="JSONInt"/> を取得します。
	/// </summary>
	/// <param name="valueName">フィールド名</param>
	/// <returns>指定したフィールド名の <see cref="JSONInt"/></returns>
	public JSONInt GetInt(string valueName)
	{
		return (JSONInt)children[valueName];
	}
	
	/// <summary>
	/// 指定したフィールド名から <see cref="JSONFloat"/> を取得します。
	/// </summary>
	/// <param name="valueName">フィールド名</param>
	/// <returns>指定したフィールド名の <see cref="JSONFloat"/></returns>
	public JSONFloat GetFloat(string valueName)
	{
		return (JSONFloat)children[valueName];
	}
	
	/// <summary>
	/// 指定したフィールド名から <see cref="JSONBool"/> を取得します。
	/// </summary>
	/// <param name="valueName">フィールド名</param>
	/// <returns>指定したフィールド名の <see cref="JSONBool"/></returns>
	public JSONBool GetBool(string valueName)
	{
		return (JSONBool)children[valueName];
	}
	
	/// <summary>
	/// 指定したフィールド名から <see cref="JSONString"/> を取得します。
	/// </summary>
	/// <param name="valueName">フィールド名</param>
	/// <returns>指定したフィールド名の <see cref="JSONString"/></returns>
	public JSONString GetString(string valueName)
	{
		return (JSONString)children[valueName];
	}
	
	// -- データ追加メソッド -- // 
	
	/// <summary>
	/// 指定したデータを追加します。
	/// </summary>
	/// <param name="data">追加するデータ</param>
	public void Add(GalriVan.JSONData data)
	{
		// data.name is used as the key, so a null name throws, and a duplicate name throws
		// ArgumentException.
		children.Add (data);
	}
	
	/// <summary>
	/// 指定したフィールドとデータを追加します。
	/// </summary>
	/// <param name="name">フィールド名</param>
	/// <param name="data">追加するデータ</param>
	public void Add(string name,int data)
	{
		children.Add(new JSONInt(name,data));
	}
	
	/// <summary>
	/// 指定したフィールドとデータを追加します。
	/// </summary>
	/// <param name="name">フィールド名</param>
	/// <param name="data">追加するデータ</param>
	public void Add(string name,float data)
	{
		children.Add(new JSONFloat(name,data));
	}
	
	/// <summary>
	/// 指定したフィールドとデータを追加します。
	/// </summary>
	/// <param name="name">フィールド名</param>
	/// <param name="data">追加するデータ</param>
	public void Add(string name,bool data)
	{
		children.Add(new JSONBool(name,data));
	}
	
	/// <summary>
	/// 指定したフィールドとデータを追加します。
	/// </summary>
	/// <param name="name">フィールド名</param>
	/// <param name="data">追加するデータ</param>
	public void Add(string name,string data)
	{
		children.Add(new JSONString(name,data));
	}
	
	// -- データ変更メソッド群 -- //
	
	/// <summary>
	/// 指定したフィールドに <paramref name="data"/> を変更(代入)します。
	/// </summary>
	/// <param name="name">フィールド名</param>
	/// <param name="data">変更するデータ</param>
	public void Set(string name,GalriVan.JSONData data)
	{
		// The key and the data's own name must match, because serialization writes data.name and
		// not the dictionary key.
		CheckName(name,data);
		// Assigning through the indexer adds a new field or replaces an existing one, with no
		// duplicate error.
		children[name] = data;
	}
	
	/// <summary>
	/// 指定したフィールドに <paramref name="data"/> を変更(代入)します。
	/// </summary>
	/// <param name="name">フィールド名</param>
	/// <param name="data">変更するデータ</param>
	public void Set(string name,int data)
	{
		// The field must already exist as a JSONInt; this changes its value in place.
		GetInt(name).value = data;
	}
	
	/// <summary>
	/// 指定したフィールドに <paramref name="data"/> を変更(代入)します。
	/// </summary>
	/// <param name="name">フィールド名</param>
	/// <param name="data">変更するデータ</param>
	public void Set(string name,float data)
	{
		GetFloat(name).value = data;
	}
	
	/// <summary>
	/// 指定したフィールドに <paramref name="data"/> を変更(代入)します。
	/// </summary>
	/// <param name="name">フィールド名</param>
	/// <param name="data">変更するデータ</param>
	public void Set(string name,bool data)
	{
		GetBool(name).value = data;
	}
	
	/// <summary>
	/// 指定したフィールドに <paramref name="data"/> を変更(代入)します。
	/// </summary>
	/// <param name="name">フィールド名</param>
	/// <param name="data">変更するデータ</param>
	public void Set(string name,string data)
	{
		GetString(name).value = data;
	}

	// -- データ削除メソッド -- //
	
	/// <summary>
	/// 指定したフィールド名の子要素を削除します。
	/// </summary>
	/// <param name="name">フィールド名</param>
	public void Remove(string name)
	{		
		// Removing a missing name does nothing.
		children.Remove(name);
	}
	
	/// <summary>
	/// 指定したフィールド名の子要素が存在するかを返します。
	/// </summary>
	/// <param name="key">フィールド名</param>
	/// <returns>存在するかを示す値</returns>
	public bool HasKey(string key)
	{
		return children.HasKey(key);
	}

	// -- テキスト変換メソッド群 -- //
	
	/// <summary>
	/// JSON記法の文字列に変換します。
	/// </summary>
	/// <returns>JSON記法の文字列</returns>
	public override string ToString()
	{
		return children.ToString();
	}	
	
	/// <summary>
	/// 書式付きJSON記法の文字列に変換します。
	/// </summary>
	/// <returns>JSON記法の文字列（書式付き）</returns>
	public override string ToFormatString(int depth)
	{
		return children.ToFormatString(depth);
	}
	
	/// <summary>
	/// JSON記法の文字列から <see cref="JSONObject"/> オブジェクトを作ります。
	/// </summary>
	/// <param name="jsonText">JSON記法の文字列</param>
	public override void FromString(string jsonText)
	{
		// Like the array version, this adds to the existing fields. Any name already present
		// throws a duplicate-key error.
		children.FromString(jsonText);
	}

	/// <summary>
	/// 子要素が持つ名前と <see cref="GalriVan.JSONData.name"/> が一致しているかを確認します。
	/// </summary>
	/// <param name="name">フィールド名</param>
	/// <param name="data">JSONデータ</param>
	void CheckName(string name,GalriVan.JSONData data)
	{
		// A reference comparison is not involved: string != compares the text, so null and ""
		// count as different.
		if (name != data.name)
			throw new Exception("フィールド名とオブジェクトの名前が異なります。");
	}
}
