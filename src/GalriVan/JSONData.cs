namespace GalriVan
{
	/// <summary>
	/// JSON型データの基礎クラスです。
	/// </summary>
	public abstract class JSONData
	{
		// -- プロパティ -- //
		
		/// <summary>
		/// JSON型データの名前を設定または取得します。
		/// </summary>
		/// <value>名前</value>
		public string name{ get;set; }
		
		// -- コンストラクタ -- //
		
		/// <summary>
		/// JSON型データの基礎クラスのコンストラクタです。
		/// </summary>
		protected JSONData()
		{
			
		}

		// -- メソッド群 -- //
		
		/// <summary>
		/// データ文字列に変換します。
		/// </summary>
		/// <returns>データ文字列</returns>
		public override string ToString()
		{
			// Only a fallback: every concrete type overrides this to produce JSON text.
			return string.Format("JSONData {0}",name);
		}
		
		/// <summary>
		/// JSON記法の文字列（書式付き）に変換します。
		/// </summary>
		/// <returns>JSON記法の文字列</returns>
		public string ToFormatString()
		{
			// Formatting starts at depth 0, meaning no leading tabs on the top level.
			return ToFormatString(0);
		}
		
		/// <summary>
		/// JSONデータオブジェクトをJSON記法の文字列（書式付き）に変換します。
		/// </summary>
		/// <param name="depth">配置の深さ</param>
		/// <returns>JSON記法の文字列</returns>
		public abstract string ToFormatString(int depth);
		
		/// <summary>
		/// JSON記法の文字列からJSON型データのオブジェクトを初期化します。
		/// </summary>
		/// <param name="jsonText">JSON記法の文字列</param>
		public abstract void FromString(string jsonText);
	}
}
