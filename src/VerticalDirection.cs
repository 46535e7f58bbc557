/// <summary>
/// 垂直方向を表します。
/// </summary>
public enum VerticalDirection
{
	/// <summary>
	/// 上
	/// </summary>
	Up = 1,

	/// <summary>
	/// 垂直方向の指定なし
	/// </summary>
	Normal = 0,
	
	/// <summary>
	/// 下
	/// </summary>
	Down = -1
}
