using UnityEngine;

/// <summary>
/// Touch3Dクラスのイベント処理に使用する引数クラスです。
/// </summary>
public class Touch3DEventArgs : System.EventArgs
{
	// -- コンストラクタ -- //
	public Touch3DEventArgs(GameObject touchObject,Vector3 touchPosition)
	{
		// Both values are fixed at construction; handlers receive a snapshot of the touch, not a
		// live view.
		this.touchObject = touchObject;
		this.touchPosition = touchPosition;
	}
	
	// -- 各種プロパティ群 -- //
	
	/// <summary>
	/// タッチしてるオブジェクトを取得します。
	/// </summary>
	public GameObject touchObject
	{
		get;private set;
	}
	
	/// <summary>
	/// タッチした位置を取得します。
	/// </summary>
	public Vector3 touchPosition
	{
		get;private set;
	}
}
