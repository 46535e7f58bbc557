/*
 * Places an axis-aligned box from its parent's transform, which is read anew on each access, with
 * every corner derived from bottomLeft. Point and Circle cases go back to those shapes. Lines hit
 * by an inside start or a side crossing, and rectangles by overlap.
 */
using System;
using UnityEngine;

/// <summary>
/// An upright rectangle whose pivot point lies at position from its parent.
/// </summary>
[Serializable]
public class Rectangle : ICalculationalCollider
{
    public enum Pivot
    {
        Center,
        BottomCenter
    }

    public float width;
    public float height;
    public Vector2 position;
    public Pivot pivot;

    public Transform parent { get; set; }
    public Vector2 bottomLeft
    {
        // With width 4, height 2, position (1, 0) and parent at (10, 5), a Center pivot gives (9,
        // 4) and a BottomCenter pivot gives (9, 5).
        get { return (Vector2)parent.position + position - new Vector2(width / 2.0f, pivot == Pivot.Center ? height / 2.0f : 0.0f); }
    }
    public Vector2 topRight
    {
        get { return bottomLeft + new Vector2(width, height); }
    }
    public Vector2 topLeft
    {
        get { return bottomLeft + new Vector2(0.0f, height); }
    }
    public Vector2 bottomRight
    {
        get { return bottomLeft + new Vector2(width, 0.0f); }
    }

    public Rectangle(float width, float height, float x, float y, Pivot pivot, Transform parent)
    {
        this.width = width;
        this.height = height;
        position = new Vector2(x, y);
        this.pivot = pivot;
        this.parent = parent;
    }

    public Vector2 Closest(Vector2 target)
    {
        return target.Limit(bottomLeft.x, bottomLeft.y, topRight.x, topRight.y);
    }

    public CalculationalCollisionResult CollisionToPoint(Point point)
    {
        return point.CollisionToRectangle(this);
    }

    public CalculationalCollisionResult CollisionToCircle(Circle circle)
    {
        return circle.CollisionToRectangle(this);
    }

    /// <summary>
    /// The segment meets the rectangle where its start lies inside, or where it crosses a side.
    /// </summary>
    public CalculationalCollisionResult CollisionToLine(Line line)
    {
        Vector2 start = line.colliderStartPosition;
        // Closest returns an inside point unchanged, so this tests whether the start lies in the
        // box.
        CalculationalCollisionResult result = new CalculationalCollisionResult(Closest(start) == start, start);
        // The first corner repeats at the end so that i and i + 1 walk the four sides in turn:
        // top, right, bottom, left.
        Vector2[] corners = { topLeft, topRight, bottomRight, bottomLeft, topLeft };
        for (int i = 0; i < 4 && !result; i++)
        {
            result = Line.Cross(start, line.colliderEndPosition, corners[i], corners[i + 1]);
        }

        return result;
    }

    /// <summary>
    /// Overlapping rectangles meet at the bottom left of their overlap.
    /// </summary>
    public CalculationalCollisionResult CollisionToRectangle(Rectangle rectangle)
    {
        Vector2 low = new Vector2(Mathf.Max(bottomLeft.x, rectangle.bottomLeft.x), Mathf.Max(bottomLeft.y, rectangle.bottomLeft.y));
        Vector2 high = new Vector2(Mathf.Min(topRight.x, rectangle.topRight.x), Mathf.Min(topRight.y, rectangle.topRight.y));

        // Boxes from (0, 0) to (2, 2) and from (1, 1) to (3, 3) give low (1, 1) and high (2, 2),
        // so they hit at (1, 1). Touching sides count as a hit.
        return new CalculationalCollisionResult(low.x <= high.x && low.y <= high.y, low);
    }
}
