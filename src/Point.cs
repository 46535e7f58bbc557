using System;
using UnityEngine;

/// <summary>
/// A point at position from its parent. Point and Circle meet a shape when the shape's point
/// closest to their centre lies in them; that point is the hit point.
/// </summary>
[Serializable]
public class Point : ICalculationalCollider
{
    public Vector2 position;

    public Transform parent { get; set; }
    public Vector2 colliderPosition
    {
        get { return (Vector2)parent.position + position; }
    }

    /// <summary>
    /// The point of this shape closest to target: target itself when it lies in the shape.
    /// </summary>
    public virtual Vector2 Closest(Vector2 target)
    {
        return colliderPosition;
    }

    public CalculationalCollisionResult CollisionToPoint(Point point)
    {
        return Reach(point.Closest(colliderPosition));
    }

    public CalculationalCollisionResult CollisionToCircle(Circle circle)
    {
        return Reach(circle.Closest(colliderPosition));
    }

    public CalculationalCollisionResult CollisionToLine(Line line)
    {
        return Reach(line.Closest(colliderPosition));
    }

    public CalculationalCollisionResult CollisionToRectangle(Rectangle rectangle)
    {
        return Reach(rectangle.Closest(colliderPosition));
    }

    private CalculationalCollisionResult Reach(Vector2 target)
    {
        return new CalculationalCollisionResult(Closest(target) == target, target);
    }
}
