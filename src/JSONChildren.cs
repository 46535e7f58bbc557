/*
 * Parses the body of a JSON container into child JSONData values and writes those children back
 * out as text. Analyze puts the parsed name on the parent, strips the outer brackets, then cuts
 * off one child at a time: scalars end at a comma outside strings, and containers end by bracket
 * counting. Each child's text goes through GetNewObject, which classifies it with AnalyzeType and
 * converts a JSONTemporary, and then to RegisterData, which a subclass implements to store it.
 * CreateText works the other way, joining the children with commas between the given brackets and
 * optionally indenting them by depth.
 */
using System;
using System.Collections.Generic;
using GalriVan;

///------------------------------------------------
///<summary>
/// <para>JSONオブジェクトを構成する子供をあつかう</para>
///</summary>
abstract class JSONChildren {
	///グローバル変数

	// -- 定数

		///<summary>JSONに記述できるデータ型を列挙する</summary>
		protected enum JSONType{
			Null,
			Object,
			Array,
			Int,
			Float,
			Bool,
			String
		}

		///<summary>valueにデータをセットする直前に使用する</summary>
		///<param name="jsonData">データ</param>
		protected abstract void RegisterData( JSONData jsonData );

	// -- インスタンス変数


		///<summary>JSONオブジェクトの親</summary>
		readonly JSONData parent;

	///インスタンスメソッド

	/// -- 生成 / 消滅

		///<summary>
		/// <para>コンストラクタ</para>
		///</summary>
		///<param name="parent">親</param>
		protected JSONChildren( JSONData parent ){
			// The parent is shared state: Analyze writes the parsed name into it, and CreateText
			// reads that name back to prefix the output.
			this.parent = parent;
		}

	/// -- その他のインスタンスメソッド

		///<summary>タイプ情報を取得する</summary>
		///<param name="jsonValue">JSON値の情報</param>
		protected JSONType AnalyzeType( string jsonValue ){
			// Only the first character after trimming decides the type; for example "nope" counts
			// as Null and "tx" as Bool, because the rest of the word is not checked here.
			jsonValue = JSONFunction.TrimJSON( jsonValue );

			char beginOfValue = jsonValue[0];
			switch( beginOfValue ){
				case 'N':
				case 'n':
					return JSONType.Null;
				case '{':
					return JSONType.Object;
				case '[':
					return JSONType.Array;
				case '"':
					return JSONType.String;
				case '-':
				case '0':
				case '1':
				case '2':
				case '3':
				case '4':
				case '5':
				case '6':
				case '7':
				case '8':
				case '9':
					// A leading minus or digit marks a number, and AnalyzeNumber then decides
					// between Int and Float.
					return AnalyzeNumber( jsonValue );
				case 'F':
				case 'T':
				case 'f':
				case 't':
					return JSONType.Bool;
				default:
					throw new Exception( "JSONオブジェクト生成時に想定外のフォーマットが渡されました。 【" + jsonValue + "】" );
			}
		}

		/// <summary>
		/// Called only from AnalyzeType, for text that starts with a digit or a minus sign.
		/// </summary>
		JSONType AnalyzeNumber( string jsonValue ){
			// A dot or an exponent makes a number Float: "-2.5" and "1e3" are Float, "10" is Int.
			bool isFloat = jsonValue.IndexOfAny( new char[] { '.', 'e', 'E' } ) >= 0;
			if( isFloat ){
				return JSONType.Float;
			}

			return JSONType.Int;
		}

		///<summary>JSONオブジェクトを生成する</summary>
		///<param name="jsonText">JSONフォーマットのファイル</param>
		///<returns>JSON要素</returns>
		protected JSONData GetNewObject( string jsonText ){
			// The raw text is wrapped first and its value is what gets classified; for Null, the
			// temporary itself is returned as the child.
			JSONTemporary temp = new JSONTemporary( jsonText );
			switch( AnalyzeType( temp.value ) ){
				case JSONType.Null:
					return temp;
				case JSONType.Object:
					return temp.ToJSONObject();
				case JSONType.Array:
					return temp.ToJSONArray();
				case JSONType.Int:
					return temp.ToJSONInt();
				case JSONType.Float:
					return temp.ToJSONFloat();
				case JSONType.Bool:
					return temp.ToJSONBool();
				case JSONType.String:
					return temp.ToJSONString();
				default:
					throw new Exception( "決してスローされることのないはずの例外 : " + jsonText );
			}
		}

		///<summary>文字列を作成する</summary>
		///<param name="depth">深さ</param>
		///<param name="startParenthese">開始の括弧</param>
		///<param name="endParenthese">終了の括弧</param>
		///<param name="isFormat">見やすい書式にするならtrue</param>
		protected string CreateText( IEnumerable<JSONData> values, char startParenthese, char endParenthese, int depth, bool isFormat ){
			// Example without formatting: parent name "a", children 1 and 2, brackets '[' and ']'
			// builds "\"a\":[" then "1,2," and trims that to give "\"a\":[1,2]".
			string text = string.Empty;
			string depthTab = string.Empty, depthBack = string.Empty;
			if( isFormat ){
				depthTab = JSONFunction.GetDepthTab( depth );
				depthBack = "\n";
			}
			if( !string.IsNullOrEmpty( parent.name ) ){
				text += string.Format( "{0}\"{1}\":{2}", depthTab, parent.name, depthBack );
			}

			text += string.Format( "{0}{1}{2}", depthTab, startParenthese, depthBack );
			foreach( JSONData data in values ){
				if( isFormat ){
					text += data.ToFormatString( depth + 1 );
				} else {
					text += data.ToString();
				}
				text += ',';
				text += depthBack;
			}
			// This removes the comma and newline left after the last child; with no children it
			// also removes the newline after the opening bracket.
			text = text.TrimEnd( new char[] { ',', '\n' } );
			text += string.Format( "{0}{1}{2}", depthBack, depthTab, endParenthese );
			return text;
		}

		///<summary>コンテナ要素を解析する</summary>
		///<param name="jsonText">JSONファイル</param>
		///<param name="startParenthese">開始の括弧(Ⅾefault : '{')</param>
		///<param name="endParenthese">終了の括弧(Ⅾefault : '}')</param>
		protected void Analyze( string jsonText, char startParenthese, char endParenthese ){
			string name = null;
			string value = null;

			JSONFunction.SplitNameAndValue( jsonText, out name, out value );

			// The name is stored before the children are parsed, so it is set even when the body
			// is empty.
			parent.name = name;

			int nextLevelStartIndex = value.IndexOf( startParenthese );// nextLevel = 次の階層
			int nextLevelEndIndex = value.LastIndexOf( endParenthese );
			// This keeps only the text between the first opening bracket and the last closing
			// bracket, so "[1,2]" becomes "1,2".
			value = value.Substring( nextLevelStartIndex + 1, nextLevelEndIndex - ( nextLevelStartIndex + 1 ) );
			value = JSONFunction.TrimJSON( value );
			while( true ){
				value = JSONFunction.TrimJSON( value );
				int nextChildBeginningComma = JSONFunction.IndexOfOutsideString( value, ',' );
				int nextChildObject = JSONFunction.IndexOfOutsideString( value, '{' );
				int nextChildArray = JSONFunction.IndexOfOutsideString( value, '[' );
				

				// 子供要素が見つからなかった場合
				if( nextChildBeginningComma == -1 ){
					if( !string.IsNullOrEmpty( value ) ){
						AddNewObjectFromJSONText( value );
					}
					break;
				}

				// コンマが '{' '[' より 前であるかどうか(だめだったらコンテナ要素)
				if( ( nextChildBeginningComma < nextChildObject ) || ( nextChildObject == -1 ) ){
					if( ( nextChildBeginningComma < nextChildArray ) || ( nextChildArray == -1 ) ){
						string jsonObjectValue = value.Substring( 0, nextChildBeginningComma );
						AddNewObjectFromJSONText( jsonObjectValue );

						value = value.Substring( nextChildBeginningComma + 1, value.Length - ( nextChildBeginningComma + 1 ) );
						continue;
					}
				}

				// すぐ例の子供要素
				int nextValueIndex = 0;
				// The container that begins earliest is chosen; if both kinds of bracket are
				// present, the one with the smaller index wins.
				if( nextChildObject >= 0 ){
					if( nextChildObject < nextChildArray || ( nextChildArray == -1 ) ){
						nextValueIndex = nextChildObject;
					}
				}
				if( nextChildArray >= 0 ){
					if( nextChildArray < nextChildObject || ( nextChildObject == -1 ) ){
						nextValueIndex = nextChildArray;
					}
				}

				// Count opening minus closing brackets of both kinds outside string values; the
				// container ends where the count returns to zero, so nested commas stay inside it.
				int containerReferenceCount = 0;
				bool inString = false;
				for( int i = nextValueIndex; i < value.Length; i++ ){
					// Inside a string, a backslash skips the next character, so an escaped quote
					// does not end the string.
					if( inString && value[i] == '\\' ){ i++; continue; }
					if( value[i] == '"' ) inString = !inString;
					if( inString ) continue;
					if( value[i] == '{' ) containerReferenceCount++;
					if( value[i] == '[' ) containerReferenceCount++;
					if( value[i] == '}' ) containerReferenceCount--;
					if( value[i] == ']' ) containerReferenceCount--;

					// コンテナ要素がすべて閉じている(コンテナ要素終わり)
					if( containerReferenceCount == 0 ){
						// For "[2,3],4" the count goes up to 1 at index 0 and back to 0 at index
						// 4, which gives the child "[2,3]"; the rest ",4" is then trimmed down to
						// "4".
						string jsonObjectValue = value.Substring( 0, i + 1 );
						AddNewObjectFromJSONText( jsonObjectValue );

						value = value.Substring( i + 1, value.Length - ( i + 1 ) );
						value = JSONFunction.TrimJSON( value );
						value = value.TrimStart( new char[] { ',' } );// 末尾の , は消す
						break;
					}
				}// for
			}// while
		}// Analyze()

		///<summary>JSON用テキストから要素を作成する</summary>
		///<param name="jsonText"></param>
		void AddNewObjectFromJSONText( string jsonText ){
			// Children reach RegisterData one at a time, in the order they appear in the text.
			JSONData newJSONData = GetNewObject( jsonText );
			RegisterData( newJSONData );
		}
}
