/*
 * Unity script that checks JSON round trips on Start and logs OK or NG for each check. First it
 * parses a TextAsset into a JSONObject, writes it out, parses that output again, and compares the
 * two texts in both compact and tabbed form. Then it runs the same checks on objects built in
 * code.
 */
using UnityEngine;

/// <summary>
/// JSONデータの使用例スクリプトです。
/// </summary>
class JSONSample : MonoBehaviour
{
	/// <summary>
	/// テキストデータのアセット
	/// </summary>
	public TextAsset jsonText;
	
	void Start()
	{
		// テキスト文字列から JSONObject に変換
		JSONObject jsonData = new JSONObject();
		// A TextAsset must be assigned to jsonText before Start runs, or reading its text throws.
		jsonData.FromString(jsonText.text);
		
		// JSONデータを作成
		JSONObject jsonObj = new JSONObject();
		// The second parse reads text written by the first, so this checks that writing and
		// re-reading is stable, not that the output matches the source file.
		jsonObj.FromString(jsonData.ToString());

		// The text written from the parsed source must parse back to the same text.
		if (jsonObj.ToString() == jsonData.ToString())
			Debug.Log ("テキストソースから文字列変換...OK");
		else
			Debug.Log ("テキストソースから文字列変換...NG");
				
		// デバッグ出力
		Debug.Log (jsonObj.ToString());
		
		// 書式付き出力
		JSONObject jsonFormatObj = new JSONObject();
		// ToFormatString() without arguments starts at depth 0, so the outer object has no leading
		// tabs.
		jsonFormatObj.FromString(jsonData.ToFormatString());
		if (jsonFormatObj.ToFormatString() == jsonData.ToFormatString())
			Debug.Log ("テキストソースから書式付き文字列変換...OK");
		else
			Debug.Log ("テキストソースから書式付き文字列変換...NG");
		
		// デバグ出力
		Debug.Log (jsonFormatObj.ToFormatString());
		
		
		//----- ソースコードからJSONデータを作成・出力してみるサンプル -----//
		JSONObject mySelfData = new JSONObject();
		// Each child is stored under its own name, so adding a second child with an existing name
		// throws; PersonA and PersonB differ.
		mySelfData.Add (new JSONObject("PersonA",
			new JSONString("Name","Taro"),
			new JSONInt("Age",23),
			new JSONFloat("Weight",48f),
			new JSONBool("IsJiware",true))
			);
		mySelfData.Add (new JSONObject("PersonB",
			new JSONString("Name","Jiro"),
			new JSONInt("Age",22),
			new JSONFloat("Weight",48.9f),
			new JSONBool("IsShakure",true))
			);
		
		JSONObject convertStringToObj = new JSONObject();
		convertStringToObj.FromString(mySelfData.ToString());
		if (convertStringToObj.ToString() == mySelfData.ToString())
			Debug.Log ("スクリプトから文字列変換...OK");
		else
			Debug.Log ("スクリプトから文字列変換...NG");
		
		// デバッグ出力
		Debug.Log (convertStringToObj.ToString());
		
		// デバッグ書式付き文字列変換
		JSONObject convertFormatStringToObj = new JSONObject();
		// The tabbed text goes through the same parser, so it also checks that tabs and line
		// breaks do not change the result.
		convertFormatStringToObj.FromString(mySelfData.ToFormatString());
		if (convertFormatStringToObj.ToFormatString() == mySelfData.ToFormatString())
			Debug.Log ("スクリプトから書式付き文字列変換...OK");
		else
			Debug.Log ("スクリプトから書式付き文字列変換...NG");
		
		// デバッグ出力
		Debug.Log (convertFormatStringToObj.ToFormatString());
	}
}
