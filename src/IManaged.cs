/// <summary>
/// Update処理の管理を行うオブジェクト
/// </summary>
public interface IManaged
{
	/// <summary>
	/// 実行中
	/// </summary>
	bool isRunning
	{
		// Reports whether the object is currently in its running state.
		get;
	}

	/// <summary>
	/// 初期化してから動作中にさせる
	/// </summary>
	void Run();

	/// <summary>
	/// ポーズを再開
	/// </summary>
	void Resume();

	/// <summary>
	/// Update処理を実行する
	/// </summary>
	void DoUpdate();

	/// <summary>
	/// 動作中→ポーズ状態
	/// </summary>
	void Pause();

	/// <summary>
	/// 動作を停止する
	/// </summary>
	void Stop();

	/// <summary>
	/// 削除するために必要な処理を行う
	/// TrueDestroyの処理より前に呼ぶこと
	/// </summary>
	void DoDestroy();

	/// <summary>
	/// ゲームオブジェクト削除
	/// </summary>
	/// <returns>削除完了したことを示す</returns>
	bool TrueDestroy();
}
