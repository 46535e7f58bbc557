using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tile whose EdgeCollider2D children stop a MapCollider moved against them.
/// </summary>
public class TileCollider : MonoBehaviour
{
    public MapCollisionResult CheckCollision(MapCollider mapCollider, Vector2 move)
    {
        List<EdgeCollisoinData> edges = new List<EdgeCollisoinData>();
        foreach (EdgeCollider2D edge in GetComponentsInChildren<EdgeCollider2D>())
        {
            Vector2 edgePosition = edge.transform.position;
            edges.Add(new EdgeCollisoinData(edge.points[0], edge.points[1]).GetPositional(edgePosition.x, edgePosition.y));
        }

        return Move(mapCollider.transform.position, mapCollider.size, move, edges);
    }

    /// <summary>
    /// Moves a box whose bottom centre is at position by move, first along x and then along y,
    /// stopping it at each enabled edge that its moving side crosses.
    /// </summary>
    public static MapCollisionResult Move(Vector2 position, Vector2 size, Vector2 move, IEnumerable<EdgeCollisoinData> edges)
    {
        Vector2 end = position + new Vector2(move.x, 0.0f);
        foreach (EdgeCollisoinData edge in edges)
        {
            end = Stop(position, end, size, edge);
        }
        Vector2 start = end;
        end += new Vector2(0.0f, move.y);
        foreach (EdgeCollisoinData edge in edges)
        {
            end = Stop(start, end, size, edge);
        }

        return new MapCollisionResult(end != position + move, end);
    }

    /// <summary>
    /// An upright edge stops the side coming towards it. A level edge or a slope holds the bottom
    /// coming from above, or the top coming from below, at its height under the box's centre; a
    /// level edge reaches the whole width of the box.
    /// </summary>
    private static Vector2 Stop(Vector2 from, Vector2 to, Vector2 size, EdgeCollisoinData edge)
    {
        if (!edge.enabled)
            return to;
        Vector2 a = edge.startPoint;
        Vector2 b = edge.endPoint;
        float half = size.x / 2.0f;

        if (a.x == b.x)
        {
            if (to.y >= Mathf.Max(a.y, b.y) || to.y + size.y <= Mathf.Min(a.y, b.y))
                return to;
            if (from.x + half <= a.x && to.x + half > a.x)
                to.x = a.x - half;
            if (from.x - half >= a.x && to.x - half < a.x)
                to.x = a.x + half;
            return to;
        }

        float reach = a.y == b.y ? half : 0.0f;
        if (to.x + reach <= Mathf.Min(a.x, b.x) || to.x - reach >= Mathf.Max(a.x, b.x))
            return to;
        float fromHeight = a.y + (b.y - a.y) * (from.x - a.x) / (b.x - a.x);
        float toHeight = a.y + (b.y - a.y) * (to.x - a.x) / (b.x - a.x);
        if (from.y >= fromHeight && to.y < toHeight)
            to.y = toHeight;
        if (from.y + size.y <= fromHeight && to.y + size.y > toHeight)
            to.y = toHeight - size.y;
        return to;
    }
}
