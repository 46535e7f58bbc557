/// <summary>
/// Holds a shared player constant, a default life value of 8.
/// </summary>
public static class PlayerCommon
{
    public const int defaultLife = 8;
}
