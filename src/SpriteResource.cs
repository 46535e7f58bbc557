using UnityEngine;

/// <summary>
/// Sprite型データの管理クラスです
/// </summary>
public class SpriteResource
{
	/// <summary>
	/// Spriteパラメーターをコンストラクタにて入力する様に
	/// </summary>
	/// <param name="path">ファイルのパスを入力する</param>
	public SpriteResource(string path)
	{
		this.path = path;
	}
	
	/// <summary>
	/// パスのプロパティ
	/// </summary>
	/// <value>パスを返却する</value>
	public string path
	{
		get;
		private set;
	}
	
	/// <summary>
	/// リソースからスプライトを読み込む
	/// </summary>
	/// <returns>スプライトを返却する</returns>
	public Sprite Load()
	{
		// Returns null if the path is wrong or the asset is not imported as a Sprite.
		return Resources.Load<Sprite>(path);
	}
}
