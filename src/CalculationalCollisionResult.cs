using UnityEngine;

/// <summary>
/// Whether two shapes meet, and a point where they do.
/// </summary>
public struct CalculationalCollisionResult
{
    public readonly bool isHit;
    public readonly Vector2 hitPoint;

    public CalculationalCollisionResult(bool isHit, Vector2 hitPoint = default(Vector2))
    {
        this.isHit = isHit;
        this.hitPoint = hitPoint;
    }

    public static implicit operator bool(CalculationalCollisionResult result)
    {
        return result.isHit;
    }
}
