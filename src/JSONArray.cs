using System.Collections.Generic;

/// <summary>
/// 配列型JSONデータを扱うクラスです。
/// </summary>
public class JSONArray : GalriVan.JSONData
{
	// -- フィールド変数 -- //
	
	/// <summary>
	/// JSON配列が持つデータリストです。
	/// </summary>
	private readonly JSONArrayChildren children;

	// -- コンストラクタ -- //
	
	/// <summary>
	/// 配列型JSONデータを扱うクラスのコンストラクタです。
	/// </summary>
	public JSONArray() : this(new GalriVan.JSONData[]{}){}
	
	/// <summary>
	/// 配列型JSONデータを扱うクラスのコンストラクタです。
	/// </summary>
	/// <param name="fields">配列に登録するデータ</param>
	public JSONArray(params GalriVan.JSONData[] fields) : this(null,fields){}
	
	/// <summary>
	/// 配列型JSONデータを扱うクラスのコンストラクタです。
	/// </summary>
	/// <param name="name">データ名</param>
	/// <param name="fields">配列に登録するデータ</param>
	public JSONArray(string name,params GalriVan.JSONData[] fields)
	{
		this.name = name;
		
		// The children must exist before the loop below, because Add writes into them.
		children = new JSONArrayChildren(this);

		// Passing null as fields throws here. JSONObject checks for null, but this constructor
		// does not.
		foreach (GalriVan.JSONData field in fields)
			Add (field);
	}
	
	// -- プロパティ -- //
	
	/// <summary>
	/// 配列の要素数を取得します。
	/// </summary>
	public int length
	{
		get
		{
			return children.length;
		}
	}

	// -- 値取得メソッド群 -- //
	
	/// <summary>
	/// 指定した番号の <see cref="JSONObject"/> を取得します。
	/// </summary>
	/// <param name="index">配列インデックス</param>
	/// <returns>JSONオブジェクト</returns>
	public JSONObject GetObj(int index)
	{
		// The cast throws InvalidCastException if the element is another JSONData type. An index
		// out of range throws from the list.
		return (JSONObject)children[index];
	}
	
	/// <summary>
	/// 指定した番号の <see cref="JSONArray"/> を取得します。
	/// </summary>
	/// <param name="index">配列インデックス</param>
	/// <returns>JSON配列オブジェクト</returns>
	public JSONArray GetArray(int index)
	{
		return (JSONArray)children[index];
	}
	
	/// <summary>
	/// 指定した番号の <see cref="JSONInt"/> を取得します。
	/// </summary>
	/// <param name="index">配列インデックス</param>
	/// <returns>int型データオブジェクト</returns>
	public JSONInt GetInt(int index)
	{
		return (JSONInt)children[index];
	}
	
	/// <summary>
	/// 指定した番号の <see cref="JSONFloat"/> を取得します。
	/// </summary>
	/// <param name="index">配列インデックス</param>
	/// <returns>float型データオブジェクト</returns>
	public JSONFloat GetFloat(int index)
	{
		return (JSONFloat)children[index];
	}
	
	/// <summary>
	/// 指定した番号の <see cref="JSONBool"/> を取得します。
	/// </summary>
	/// <param name="index">配列インデックス</param>
	/// <returns>bool型データオブジェクト</returns>
	public JSONBool GetBool(int index)
	{
		return (JSONBool)children[index];
	}
	
	/// <summary>
	/// 指定した番号の <see cref="JSONString"/> を取得します。
	/// </summary>
	/// <param name="index">配列インデックス</param>
	/// <returns>string型データオブジェクト</returns>
	public JSONString GetString(int index)
	{
		return (JSONString)children[index];
	}
	
	// -- データ追加メソッド -- // 
	
	/// <summary>
	/// 指定した値を最後尾に追加します。
	/// </summary>
	/// <param name="data">追加するデータ</param>
	public void Add(GalriVan.JSONData data)
	{
		// Element names are kept as given; an element that has a name is written later as
		// "name":value inside the array.
		children.Add(data);
	}
	
	/// <summary>
	/// 指定した値を最後尾に追加します。
	/// </summary>
	/// <param name="data">追加するデータ</param>
	public void Add(int data)
	{
		children.Add(new JSONInt(data));
	}
	
	/// <summary>
	/// 指定した値を最後尾に追加します。
	/// </summary>
	/// <param name="data">追加するデータ</param>
	public void Add(float data)
	{
		children.Add(new JSONFloat(data));
	}
	
	/// <summary>
	/// 指定した値を最後尾に追加します。
	/// </summary>
	/// <param name="data">追加するデータ</param>
	public void Add(bool data)
	{		
		children.Add(new JSONBool(data));
	}
	
	/// <summary>
	/// 指定した値を最後尾に追加します。
	/// </summary>
	/// <param name="data">追加するデータ</param>
	public void Add(string data)
	{		
		children.Add(new JSONString(data));
	}
	
	// -- データ変更メソッド群 -- // 
	
	/// <summary>
	/// 指定した配列インデックスのデータを <paramref name="data"/> に変更(代入)します。
	/// </summary>
	/// <param name="index">配列番号</param>
	/// <param name="data">変更するデータ</param>
	public void Set(int index,GalriVan.JSONData data)
	{		
		// Replaces the element, unlike the typed Set overloads, which change the value of the
		// existing element in place.
		children[index] = data;
	}
	
	/// <summary>
	/// 指定した配列インデックスのデータを <paramref name="data"/> に変更(代入)します。
	/// </summary>
	/// <param name="index">配列番号</param>
	/// <param name="data">変更するデータ</param>
	public void Set(int index,int data)
	{
		// The element at index must already be a JSONInt, or the cast in GetInt throws.
		GetInt(index).value = data;
	}
	
	/// <summary>
	/// 指定した配列インデックスのデータを <paramref name="data"/> に変更(代入)します。
	/// </summary>
	/// <param name="index">配列番号</param>
	/// <param name="data">変更するデータ</param>
	public void Set(int index,float data)
	{
		GetFloat(index).value = data;
	}
	
	/// <summary>
	/// 指定した配列インデックスのデータを <paramref name="data"/> に変更(代入)します。
	/// </summary>
	/// <param name="index">配列番号</param>
	/// <param name="data">変更するデータ</param>
	public void Set(int index,bool data)
	{
		GetBool(index).value = data;
	}
	
	/// <summary>
	/// 指定した配列インデックスのデータを <paramref name="data"/> に変更(代入)します。
	/// </summary>
	/// <param name="index">配列番号</param>
	/// <param name="data">変更するデータ</param>
	public void Set(int index,string data)
	{
		// The element must already be a JSONString; a null value then makes ToString throw.
		GetString(index).value = data;
	}

	// -- データ削除メソッド -- //
	
	/// <summary>
	/// 指定した位置のJSONデータを削除します。
	/// </summary>
	/// <param name="index">指定位置の配列番号</param>
	public void RemoveAt(int index)
	{		
		// Later elements shift down by one, so any indexes held by the caller become stale.
		children.RemoveAt(index);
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
	/// JSON記法の文字列に変換します。
	/// </summary>
	/// <param name="depth">配置の深さ</param>
	/// <returns>JSON記法の文字列</returns>
	public override string ToFormatString(int depth)
	{
		return children.ToFormatString(depth);
	}

	/// <summary>
	/// JSON記法の文字列から <see cref="JSONArray"/> オブジェクトを作ります。
	/// </summary>
	/// <param name="jsonText">JSON記法の文字列</param>
	public override void FromString(string jsonText)
	{
		// Parsing appends to the existing elements without clearing them, so calling it twice
		// duplicates the contents.
		children.FromString(jsonText);
	}
}

/// <summary>
/// <see cref="JSONArray"/> が持つ子要素を扱うためのクラスです。
/// </summary>
class JSONArrayChildren : JSONChildren
{
	/// <summary>
	/// JSONオブジェクトのリストです。
	/// </summary>
	private readonly List<GalriVan.JSONData> objects;

	/// <summary>
	/// <see cref="JSONArray"/> が持つ子要素を扱うためのクラスのコンストラクタです。
	/// </summary>
	/// <param name="parent">親オブジェクト</param>
	public JSONArrayChildren(JSONArray parent) : base(parent)
	{
		objects = new List<GalriVan.JSONData>();
	}
	
	/// <summary>
	/// インデックスで指定した値を設定または取得します。
	/// </summary>
	public GalriVan.JSONData this[int index]
	{
		get
		{ 
			return objects[index]; 
		}
		set
		{
			objects[index] = value;
		}
	}
	
	/// <summary>
	/// 配列の要素数を取得します。
	/// </summary>
	public int length
	{
		get
		{
			return objects.Count;
		}
	}

	/// <summary>
	/// JSONオブジェクトを配列の最後尾に追加します。
	/// </summary>
	/// <param name="data">JSONオブジェクト</param>
	public void Add(GalriVan.JSONData data)
	{
		objects.Add(data);
	}
	
	/// <summary>
	/// JSONオブジェクトを削除します。
	/// </summary>
	/// <param name="index">配列番号</param>
	public void RemoveAt(int index)
	{
		objects.RemoveAt(index);
	}
	
	/// <summary>
	/// JSON記法の配列文字列に変換します。
	/// 改行やスペースは含まれません。
	/// </summary>
	/// <returns>配列文字列</returns>
	public override string ToString()
	{
		// A depth of -1 and the false flag select the compact form without indentation or line
		// breaks.
		return CreateText(objects,'[',']',-1,false);
	}
	
	/// <summary>
	/// JSON記法の配列文字列に変換します。
	/// 改行やスペースが含まれます。
	/// </summary>
	/// <returns>配列文字列</returns>
	public string ToFormatString(int depth)
	{
		return CreateText(objects,'[',']',depth,true);
	}
	
	/// <summary>
	/// JSON記法の配列文字列から <see cref="JSONArrayChildren"/> へ変換します。
	/// </summary>
	/// <param name="jsonText">JSON記法の配列文字列</param>
	public void FromString(string jsonText)
	{
		// Every parsed element is handed to RegisterData, which appends it in order.
		Analyze(jsonText,'[',']');
	}

	/// <summary>
	/// 解析したJSON要素を子要素として登録する時に呼ばれるメソッド
	/// </summary>
	/// <param name="jsonData">JSONデータ</param>
	protected override void RegisterData(GalriVan.JSONData jsonData)
	{
		objects.Add(jsonData);
	}
}
