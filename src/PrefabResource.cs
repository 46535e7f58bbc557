using UnityEngine;

/// <summary>
/// プレハブ型データの管理クラスです
/// </summary>
public class PrefabResource
{
	/// <summary>
	/// プレハブのパスをコンストラクタにて入力する様に
	/// </summary>
	/// <param name="path">パスを入力する</param>
	public PrefabResource(string path)
	{
		this.path = path;
	}
	
	/// <summary>
	/// ファイルのパスのプロパティ
	/// </summary>
	/// <value>パスを返却する</value>
	public string path
	{
		get;
		private set;
	}
	
	/// <summary>
	/// リソースフォルダからプレハブ型のゲームオブジェクトの構成生成しゲームに出力する
	/// </summary>
	/// <returns>プレハブオブジェクトを返却する</returns>
	public GameObject Build()
	{
		// Each call creates a new instance.
		return PrefabBuilder.Build(path);
	}
	
	/// <summary>
	/// リソースフォルダからプレハブ型のゲームオブジェクトの構成生成しゲームに出力する
	/// </summary>
	/// <returns>プレハブオブジェクトを戻り値に設定した上で返却する</returns>
	public T Build<T>() where T : Component
	{
		// T constrains the result to a Component type.
		return PrefabBuilder.Build<T>(path);
	}
}
