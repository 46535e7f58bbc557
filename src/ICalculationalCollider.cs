/// <summary>
/// 計算によって衝突判定を行ってるコライダです。
/// </summary>
public interface ICalculationalCollider
{
	/// <summary>
	/// 相手の位置が点の場合の衝突処理
	/// </summary>
	/// <param name="point">点</param>
	/// <returns>衝突結果</returns>
	CalculationalCollisionResult CollisionToPoint(Point point);

	/// <summary>
	/// 相手の位置が円の場合の衝突処理
	/// </summary>
	/// <param name="circle">円</param>
	/// <returns>衝突結果</returns>
	CalculationalCollisionResult CollisionToCircle(Circle circle);

	/// <summary>
	/// 相手の位置が線分の場合の衝突処理
	/// </summary>
	/// <param name="line">線分</param>
	/// <returns>衝突結果</returns>
	CalculationalCollisionResult CollisionToLine(Line line);

	/// <summary>
	/// 相手の位置が矩形の場合の衝突処理
	/// </summary>
	/// <param name="rectangle">矩形</param>
	/// <returns>衝突結果</returns>
	CalculationalCollisionResult CollisionToRectangle(Rectangle rectangle);
}
