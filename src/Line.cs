using System;
using UnityEngine;

/// <summary>
/// A segment from startPosition to endPosition, both from its parent.
/// </summary>
[Serializable]
public class Line : ICalculationalCollider
{
    public Vector2 startPosition;
    public Vector2 endPosition;

    public Transform parent { get; set; }
    public Vector2 colliderStartPosition
    {
        get { return (Vector2)parent.position + startPosition; }
    }
    public Vector2 colliderEndPosition
    {
        get { return (Vector2)parent.position + endPosition; }
    }

    public Vector2 Closest(Vector2 target)
    {
        Vector2 line = colliderEndPosition - colliderStartPosition;
        float rate = Vector2.Dot(target - colliderStartPosition, line) / line.sqrMagnitude;

        return colliderStartPosition + line * rate.Limit(0.0f, 1.0f);
    }

    public CalculationalCollisionResult CollisionToPoint(Point point)
    {
        return point.CollisionToLine(this);
    }

    public CalculationalCollisionResult CollisionToCircle(Circle circle)
    {
        return circle.CollisionToLine(this);
    }

    /// <summary>
    /// Segments meet where one holds an end of the other (the only way parallel ones meet), else
    /// where they cross.
    /// </summary>
    public CalculationalCollisionResult CollisionToLine(Line line)
    {
        Vector2 start = line.colliderStartPosition;
        Vector2 end = line.colliderEndPosition;
        if (Closest(start) == start)
            return new CalculationalCollisionResult(true, start);
        if (Closest(end) == end)
            return new CalculationalCollisionResult(true, end);
        if (line.Closest(colliderStartPosition) == colliderStartPosition)
            return new CalculationalCollisionResult(true, colliderStartPosition);

        return Cross(colliderStartPosition, colliderEndPosition, start, end);
    }

    public CalculationalCollisionResult CollisionToRectangle(Rectangle rectangle)
    {
        return rectangle.CollisionToLine(this);
    }

    /// <summary>
    /// Where the segment from a to b crosses the one from c to d; parallel segments never cross.
    /// </summary>
    public static CalculationalCollisionResult Cross(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
    {
        Vector2 ab = b - a;
        Vector2 cd = d - c;
        Vector2 ac = c - a;
        float denominator = ab.x * cd.y - ab.y * cd.x;
        float rateAB = (ac.x * cd.y - ac.y * cd.x) / denominator;
        float rateCD = (ac.x * ab.y - ac.y * ab.x) / denominator;

        return new CalculationalCollisionResult(rateAB.isBetween(0.0f, 1.0f) && rateCD.isBetween(0.0f, 1.0f), a + ab * rateAB);
    }
}
