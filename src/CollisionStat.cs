/// <summary>
/// 衝突状態を表します。
/// </summary>
public enum CollisionStat
{
	/// <summary>
	/// 衝突していない状態
	/// </summary>
	Exit = 0,

	/// <summary>
	/// 衝突した瞬間
	/// </summary>
	Enter = 1,
	
	/// <summary>
	/// 衝突している状態
	/// </summary>
	Stay = 2
}
