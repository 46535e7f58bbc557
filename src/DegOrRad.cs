/// <summary>
/// 角度の種類を表します。
/// </summary>
public enum DegOrRad
{
	/// <summary>
	/// 度
	/// </summary>
	Degree = 0,

	/// <summary>
	/// ラジアン
	/// </summary>
	Radian = 1
}
