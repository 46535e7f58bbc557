/*
 * Extension helpers for ints, floats, Vector2, Vector3 and Transform. They provide absolute value
 * and sign via Mathf, and negation of whole vectors or single components. They round values and a
 * transform's position, Euler angles or local scale, and clamp values into a range.
 */
using UnityEngine;

public static class MathEX
{
    public static int Abs(this int value)
    {
        return Mathf.Abs(value);
    }

    public static float Abs(this float value)
    {
        return Mathf.Abs(value);
    }

    public static int Sign(this int value)
    {
        // Mathf.Sign returns 1 for zero, so 0.Sign() is 1, not 0.
        return (int)Mathf.Sign(value);
    }

    public static float Sign(this float value)
    {
        return Mathf.Sign(value);
    }

    public static int Reverce(this int value)
    {
        return -value;
    }

    public static float Reverce(this float value)
    {
        return -value;
    }

    public static Vector2 Reverce(this Vector2 vector)
    {
        return new Vector2(Reverce(vector.x), Reverce(vector.y));
    }

    public static Vector2 ReverceHorizontal(this Vector2 vector)
    {
        return new Vector2(Reverce(vector.x), vector.y);
    }

    public static Vector2 ReverceVertical(this Vector2 vector)
    {
        return new Vector2(vector.x, Reverce(vector.y));
    }

    public static Vector3 Reverce(this Vector3 vector)
    {
        return new Vector3(Reverce(vector.x), Reverce(vector.y), Reverce(vector.z));
    }

    public static Vector3 ReverceX(this Vector3 vector)
    {
        return new Vector3(Reverce(vector.x), vector.y, vector.z);
    }

    public static Vector3 ReverceY(this Vector3 vector)
    {
        return new Vector3(vector.x, Reverce(vector.y), vector.z);
    }

    public static Vector3 ReverceZ(this Vector3 vector)
    {
        return new Vector3(vector.x, vector.y, Reverce(vector.z));
    }

    public static float Round(this float value)
    {
        // Mathf.RoundToInt sends halves to the even neighbour, e.g. 2.5 → 2 and 3.5 → 4; the whole
        // number comes back as a float.
        return Mathf.RoundToInt(value);
    }

    public static Vector3 Round(this Vector3 vector)
    {
        // Vector3 is a struct passed by value, so these assignments change only the local copy
        // that is returned.
        vector.x = Round(vector.x);
        vector.y = Round(vector.y);
        vector.z = Round(vector.z);
        return vector;
    }

    public static void RoundPosition(this Transform transform)
    {
        transform.position = Round(transform.position);
    }

    public static void RoundAngle(this Transform transform)
    {
        // Rounds each Euler angle to a whole degree.
        transform.eulerAngles = Round(transform.eulerAngles);
    }

    public static void RoundScale(this Transform transform)
    {
        transform.localScale = Round(transform.localScale);
    }

    public static int Limit(this int value, int min, int max)
    {
        // min is checked first, so if min exceeds max, values below min return min and all others
        // return max.
        return value < min ? min :
                value > max ? max :
                value;
    }

    public static float Limit(this float value, float min, float max)
    {
        return value < min ? min :
                value > max ? max :
                value;
    }

    /// <summary>
    /// Clamps each axis on its own; the parameters give both minimums first, then both maximums.
    /// </summary>
    public static Vector2 Limit(this Vector2 value, float minX, float minY, float maxX, float maxY)
    {
        value.x = value.x < minX ? minX :
                  value.x > maxX ? maxX :
                  value.x;
        value.y = value.y < minY ? minY :
                  value.y > maxY ? maxY :
                  value.y;
        return value;
    }
}
