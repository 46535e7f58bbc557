/*
 * Holds one straight edge collider as two points and an enabled flag. GetPositional returns a copy
 * with both points shifted by the same offset and the same flag; for example, a start point of
 * (-8, 0) shifted by (32, 16) becomes (24, 16).
 */
using UnityEngine;

public struct EdgeCollisoinData
{
    public readonly bool enabled;
    public Vector2 startPoint;
    public Vector2 endPoint;

    public EdgeCollisoinData( bool enabled )
    {
        this.enabled = enabled;

        startPoint = Vector2.zero;
        endPoint = Vector2.zero;
    }

    public EdgeCollisoinData( Vector2 startPoint, Vector2 endPoint, bool enabled = true )
    {
        this.startPoint = startPoint;
        this.endPoint = endPoint;

        this.enabled = enabled;
    }

    public EdgeCollisoinData GetPositional( float x, float y )
    {
        return new EdgeCollisoinData( startPoint + new Vector2( x, y ), endPoint + new Vector2( x, y ), enabled );
    }
}
