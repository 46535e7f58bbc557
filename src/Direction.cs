/// <summary>
/// 方向を表します。
/// </summary>
public enum Direction
{
	/// <summary>
	/// 方向がない状態
	/// </summary>
	None = 0,

	/// <summary>
	/// 水平方向を表す値
	/// </summary>
	Horizontal = 1,

	/// <summary>
	/// 垂直方向を表す値
	/// </summary>
	Vertical = 2,

	/// <summary>
	/// 双方向を表す値
	/// </summary>
	Both = 3,
}
