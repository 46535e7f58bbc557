namespace GalriVan
{
	/// <summary>
	/// 値型を扱うJSONデータオブジェクトの基礎クラスです。
	/// </summary>
	public abstract class JSONValue<T> : GalriVan.JSONData
	{
		// -- プロパティ -- //
		
		/// <summary>
		/// JSONの値を設定または取得します。
		/// </summary>
		/// <value>値</value>
		public T value{ set; get; }
		
		// -- コンストラクタ -- //
		
		/// <summary>
		/// 値型を扱うJSONデータオブジェクトの基礎クラスのコンストラクタです。
		/// </summary>
		public JSONValue()
		{
			
		}
		
		/// <summary>
		/// 値型を扱うJSONデータオブジェクトの基礎クラスのコンストラクタです。
		/// </summary>
		/// <param name="name">フィールド名</param>
		/// <param name="value">値</param>
		public JSONValue(string name,T value)
		{
			this.name = name;
			this.value = value;
		}

		// -- メソッド群 -- //
		
		/// <summary>
		/// 値の解析を行います。
		/// </summary>
		/// <param name="jsonValue">JSON記法の値文字列</param>
		/// <returns>解析した値型</returns>
		protected abstract T ParseValue(string jsonValue);

		// -- オブジェクト変換メソッド -- //
		
		/// <summary>
		/// データ文字列に変換します。
		/// </summary>
		/// <returns>データ文字列</returns>
		public override string ToString()
		{
			// A null or empty name gives the bare value, as used for array elements.
			if (string.IsNullOrEmpty(name))
				return string.Format(System.Globalization.CultureInfo.InvariantCulture,"{0}",value);

			// Example: name Age and value 23 give "Age":23. A bool prints as True, which
			// bool.Parse still accepts.
			return string.Format(System.Globalization.CultureInfo.InvariantCulture,"\"{0}\":{1}",name,value);
		}
		
		/// <summary>
		/// 書式付きデータ文字列に変換します。
		/// </summary>
		/// <param name="depth">配置の深さ</param>
		/// <returns>書式付きデータ文字列</returns>
		public override string ToFormatString (int depth)
		{
			string tabString = JSONFunction.GetDepthTab(depth);
			
			if (string.IsNullOrEmpty(name))
				return string.Format(System.Globalization.CultureInfo.InvariantCulture,"{0}{1}",tabString,value);

			return string.Format(System.Globalization.CultureInfo.InvariantCulture,"{0}\"{1}\":{2}",tabString,name,value);
		}
		
		/// <summary>
		/// JSON記法の文字列から <see cref="JSONValue&lt;T>" /> オブジェクトを作ります。
		/// </summary>
		/// <param name="jsonText">JSON記法の文字列</param>
		public sealed override void FromString(string jsonText)
		{
			string splitName, splitValue;
			JSONFunction.SplitNameAndValue(jsonText,out splitName,out splitValue);
			
			name = splitName;
			// ParseValue exceptions leave name already overwritten while value keeps its old
			// contents.
			value = ParseValue(splitValue);
		}
		
		// -- キャストメソッド -- //
		
		/// <summary>
		/// <see cref="JSONValue&lt;T>" />オブジェクトから T へ暗黙的に型変換します。
		/// </summary>
		/// <param name="o">変換したい <see cref="JSONValue&lt;T>" /> タイプのオブジェクト</param>
		/// <returns>暗黙的型変換にて変換された <see cref="JSONValue&lt;T>" /> オブジェクトが持つ値型</returns>
		public static implicit operator T (JSONValue<T> o)
		{
			// A null o throws NullReferenceException.
			return o.value;
		}
	}
}
