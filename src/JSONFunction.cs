/*
 * Static helpers shared by the JSON classes: TrimJSON strips surrounding whitespace from a value
 * before it is parsed, GetDepthTab builds the indentation used by ToFormatString,
 * IndexOfOutsideString finds a character that lies outside any quoted string, and
 * SplitNameAndValue separates a "name":value pair for FromString.
 */
using System;

/// <summary>
/// JSONデータ制御クラスのメソッド群です。
/// </summary>
static class JSONFunction
{	
	/// <summary>
	/// JSON記法テキストから余計なスペースや改行等を削除します。
	/// </summary>
	/// <param name="jsonText">JSON記法テキスト</param>
	internal static string TrimJSON(string jsonText)
	{
		jsonText = jsonText.Trim();
		jsonText = jsonText.Trim(new char[]{'\n','\t'});
		jsonText = jsonText.Trim();
		
		return jsonText;
	}
	
	/// <summary>
	/// 深さに応じたタブ数を返します。
	/// </summary>
	/// <param name="depth">配置の深さ</param>
	/// <returns>深さに応じたタブ数</returns>
	internal static string GetDepthTab(int depth)
	{
		string tabs = string.Empty;
		
		// A depth of zero or less gives an empty string, and a depth of 2 gives two tabs.
		for(int i = 0;i < depth; i++)
			tabs += '\t';
		
		return tabs;
	}
	
	/// <summary>
	/// 文字列値の外にある文字の位置を返します。
	/// </summary>
	/// <param name="jsonText">JSON記法テキスト</param>
	/// <param name="c">探す文字</param>
	/// <returns>最初の位置（見つからなければ -1）</returns>
	internal static int IndexOfOutsideString(string jsonText,char c)
	{
		bool inString = false;
		for(int i = 0;i < jsonText.Length; i++)
		{
			// Inside a string, a backslash skips the next character, so an escaped quote does not
			// end the string.
			if (inString && jsonText[i] == '\\')
				i++;
			else if (jsonText[i] == '"')
				inString = !inString;
			else if (!inString && jsonText[i] == c)
				return i;
		}
		
		return -1;
	}
	
	/// <summary>
	/// 名前と値を分解します。
	/// </summary>
	/// <param name="jsonText">JSON記法テキスト</param>
	/// <param name="name">分解したフィールド名</param>
	/// <param name="value">分解した値の文字列</param>
	internal static void SplitNameAndValue(string jsonText,out string name,out string value)
	{		
		// For "\"Age\":23", startField is 0, endField is 4, nextQuote is -1 and colon is 5, so
		// name becomes Age and value becomes 23.
		int startField = jsonText.IndexOf ("\"");
		int endField =  jsonText.IndexOf ("\"" , startField + 1);
		int nextQuote = jsonText.IndexOf ("\"" , endField + 1);
		int colon = jsonText.IndexOf (":");
		
		// 先頭のダブルクォーテーションで囲まれたフィールド名の直後にコロンがある場合のみ
		if (startField == 0 && endField < colon && (colon < nextQuote || nextQuote == -1))
		{
			name = jsonText.Substring (startField + 1 , endField - (startField + 1));
			value = TrimJSON(jsonText.Substring (colon + 1));
			return;
		}

		// 名前と値を抽出できないので値のみに設定。
		name = null;
		// For text such as "\"a:b\"", the first colon comes before the closing quote, so the whole
		// text is kept as the value.
		value = jsonText;
	}
}
