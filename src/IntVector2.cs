/*
 * Integer 2D point that converts from and to Unity's Vector2.
 */
using UnityEngine;

public struct IntVector2
{
    public int x, y;

    public IntVector2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public IntVector2(Vector2 vector)
    {
        // The casts truncate toward zero, so (1.9, -1.9) becomes (1, -1).
        this.x = (int)vector.x;
        this.y = (int)vector.y;
    }

    /// <summary>
    /// Integer division truncates; dividing by a float instead yields an unrounded Vector2.
    /// </summary>
    public static IntVector2 operator /(IntVector2 my, int value)
    {
        return new IntVector2(my.x / value, my.y / value);
    }
    public static Vector2 operator /(IntVector2 my, float value)
    {
        return new Vector2(my.x / value, my.y / value);
    }

    public static implicit operator Vector2(IntVector2 obj)
    {
        return new Vector2(obj.x, obj.y);
    }
}
