using System;
using UnityEngine;

/// <summary>
/// Json型データの管理クラスです
/// </summary>
public class JsonResource
{
	/// <summary>
	/// jsonパラメーターのパスとファイル名をコンストラクタにて入力させる様に
	/// </summary>
	public JsonResource(string path)
	{
		// Example: "Data/Stage/stage1" gives the name stage1; a path without '/' is used whole.
		name = path.Split('/')[path.Split('/').Length-1]; // ファイル名を取得してnameに代入
		this.path = path;
	}
	
	/// <summary>
	/// ファイル名のプロパティ
	/// </summary>
	public string name
	{
		get;
		private set;
	}
	
	/// <summary>
	/// パスのプロパティ
	/// </summary>
	public string path
	{
		get;
		private set;
	}

	/// <summary>
	/// リソースからテキストを読み込み、JSONとして解析します
	/// </summary>
	/// <returns>解析したJSONオブジェクト</returns>
	public JSONObject Parse()
	{
		// A missing asset returns null, so text.text throws on the next line.
		TextAsset text = Resources.Load<TextAsset>(path);
		JSONObject jsonObj = new JSONObject();
		// A fresh object is parsed on each call, so repeated calls do not share or duplicate
		// state.
		jsonObj.FromString(text.text);

		return jsonObj;
	}
}
