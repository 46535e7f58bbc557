using System;
using UnityEngine;

/// <summary>
/// Material型データの管理クラスです
/// </summary>
public class MaterialResource
{
	/// <summary>
	/// Materialパラメーターをコンストラクタにて入力する様に
	/// </summary>
	/// <param name="path">パスを入力する</param>
	public MaterialResource(string path)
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
	/// リソースからマテリアルを読み込む
	/// </summary>
	/// <returns>マテリアルを返却する</returns>
	public Material Load()
	{
		// Returns null if the path has no Material. The shared asset is returned, so changes
		// affect every user.
		return Resources.Load<Material>(path);
	}

	/// <summary>
	/// 読み込んだマテリアルを複製する
	/// </summary>
	/// <returns>マテリアルを返却する</returns>
	public Material Instantiate()
	{
		// A copy keeps per-object changes off the shared asset. A null load throws inside
		// Instantiate.
		return UnityEngine.Object.Instantiate(Load()) as Material;
	}
}
