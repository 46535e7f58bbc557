using UnityEngine;

public static class VectorEX
{
    public static Vector2 ScaleAs(this Vector2 vector, float scale)
    {
        return new Vector2(vector.x * scale, vector.y * scale);
    }

    /// <summary>
    /// Multiplies each component by the matching one of scale.
    /// </summary>
    public static Vector2 ScaleAs(this Vector2 vector, IntVector2 scale)
    {
        return new Vector2(vector.x * scale.x, vector.y * scale.y);
    }
}
