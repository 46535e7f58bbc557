using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// <see cref="JSONObject"/> が持つ子要素を扱うためのクラスです。
/// </summary>
class JSONObjectChildren : JSONChildren
{
	/// <summary>
	/// JSONオブジェクトのディクショナリです。
	/// </summary>
	private readonly Dictionary<string,GalriVan.JSONData> objects;

	/// <summary>
	/// <see cref="JSONObject"/> が持つ子要素を扱うためのクラスのコンストラクタです。
	/// </summary>
	/// <param name="parent">親オブジェクト</param>
	public JSONObjectChildren(JSONObject parent) : base(parent)
	{
		objects = new Dictionary<string,GalriVan.JSONData>();
	}
	
	/// <summary>
	/// 名前で指定した値を設定または取得します。
	/// </summary>
	public GalriVan.JSONData this[string key]
	{
		get
		{ 
			try
			{
				return objects[key];
			}
			catch (Exception ex)
			{				
				Debug.Log ("Not Found [" + key + "]");
				// "throw ex" resets the stack trace to this line; callers see the rethrown
				// exception without its original location.
				throw ex;
			}
		}
		set
		{
			// The setter overwrites without checking that value.name matches the key.
			// JSONObject.Set makes that check.
			objects[key] = value;
		}
	}
	
	/// <summary>
	/// 子フィールドの要素名を取得します。
	/// </summary>
	public string[] fieldNames
	{
		get
		{
			// objects のキーのみのコレクションのサイズ分の配列を作成する
			string[] names = new string[objects.Keys.Count];
			int i = 0;

			// foreach 文でキーのみのコレクションにアクセス
			foreach(string key in objects.Keys)
			{
				//　配列の現在のインデックスにキーの文字列を代入
				names[i] = key;

				//　配列のインデックスを一つインクリメント
				i++;
			}

			return names;
		}
	}
	
	/// <summary>
	/// JSONオブジェクトを追加します。
	/// </summary>
	/// <param name="data">JSONオブジェクト</param>
	public void Add(GalriVan.JSONData data)
	{
		// Throws if data.name is null or is already present.
		objects.Add (data.name,data);
	}

	/// <summary>
	/// 指定した名前のフィールドを削除します。
	/// </summary>
	/// <param name="name">フィールド名</param>
	public void Remove(string name)
	{
		objects.Remove(name);
	}
	
	/// <summary>
	/// 指定したフィールド名のフィールドが存在しているかを調べます。
	/// </summary>
	/// <param name="key">フィールド名</param>
	/// <returns>存在するかを示す値</returns>
	public bool HasKey(string key)
	{
		return objects.ContainsKey(key);
	}
	
	/// <summary>
	/// JSON記法のオブジェクト文字列に変換します。
	/// 改行やスペースは含まれません。
	/// </summary>
	/// <returns>オブジェクト文字列</returns>
	public override string ToString()
	{
		// Fields are written in the order the dictionary enumerates its values.
		return CreateText(objects.Values,'{','}',-1,false);
	}

	/// <summary>
	/// JSON記法のオブジェクト文字列に変換します。
	/// 改行やスペースが含まれます。
	/// </summary>
	/// <returns>オブジェクト文字列</returns>
	public string ToFormatString(int depth)
	{
		return CreateText(objects.Values,'{','}',depth,true);
	}

	/// <summary>
	/// JSON記法のオブジェクト文字列から <see cref="JSONObjectChildren"/> へ変換します。
	/// </summary>
	/// <param name="jsonText">JSON記法のオブジェクト文字列</param>
	public void FromString(string jsonText)
	{
		Analyze(jsonText,'{','}');
	}
	
	/// <summary>
	/// 解析したJSON要素を子要素として登録する時に呼ばれるメソッド
	/// </summary>
	/// <param name="jsonData">JSONデータ</param>
	protected override void RegisterData(GalriVan.JSONData jsonData)
	{
		// Duplicate names in the parsed text throw, and unnamed elements throw because the key is
		// null.
		objects.Add (jsonData.name,jsonData);
	}
}
