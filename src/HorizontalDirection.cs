/// <summary>
/// 水平方向を表します。
/// </summary>
public enum HorizontalDirection
{
	/// <summary>
	/// 左
	/// </summary>
	Left = -1,

	/// <summary>
	/// 水平方向の指定なし
	/// </summary>
	Center = 0,

	/// <summary>
	/// 右
	/// </summary>
	Right = 1
}
