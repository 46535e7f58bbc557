using UnityEngine;

/// <summary>
/// Update処理の管理を行うMonoBehaviourクラスを実装します。
/// </summary>
public interface IManagedBehaviour : IManaged
{
	/// <summary>
	/// ゲームオブジェクト
	/// </summary>
	GameObject gameObject
	{
		// Matches MonoBehaviour.gameObject, so a MonoBehaviour satisfies this member without extra
		// code.
		get;
	}
}
