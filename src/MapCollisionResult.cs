using UnityEngine;

/// <summary>
/// Where a moved box ends, and whether an edge stopped it.
/// </summary>
public struct MapCollisionResult
{
    public readonly bool isHit;
    public readonly Vector2 pushBackPosition;

    public MapCollisionResult(bool isHit, Vector2 pushBackPosition)
    {
        this.isHit = isHit;
        this.pushBackPosition = pushBackPosition;
    }
}
