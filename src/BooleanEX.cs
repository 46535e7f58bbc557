/// <summary>
/// Inclusive range tests that accept the bounds in either order, so 5 lies between 1 and 9 and also
/// between 9 and 1.
/// </summary>
public static class BooleanEX
{
    public static bool isBetween(this int value, int min, int max)
    {
        return (value >= min && value <= max) || (value <= min && value >= max);
    }
    public static bool isBetween(this float value, float min, float max)
    {
        return (value >= min && value <= max) || (value <= min && value >= max);
    }
}
