/// <summary>
/// Helpers for the horizontal and vertical direction enums. Reverse negates the enum's numeric
/// value, and the random helpers cast Rnd.Either(-1, 1) to the enum. GetIsReverse compares a
/// direction, or a raw int, with a reference direction. It returns Direction.None when they are
/// equal, and otherwise Direction.Horizontal or Direction.Vertical according to the overload's
/// axis.
/// </summary>
public static class DirectionEX
{
    public static HorizontalDirection Reverse(this HorizontalDirection direction)
    {
        return (HorizontalDirection)((int)direction * -1);
    }
    public static VerticalDirection Reverse(this VerticalDirection direction)
    {
        return (VerticalDirection)((int)direction * -1);
    }

    public static HorizontalDirection RandomHorizontal()
    {
        return (HorizontalDirection)Rnd.Either(-1, 1);
    }

    public static VerticalDirection RandomVertical()
    {
        return (VerticalDirection)Rnd.Either(-1, 1);
    }

    public static Direction GetIsReverse(this HorizontalDirection direction, HorizontalDirection normalDirection)
    {
        if (direction == normalDirection)
            return Direction.None;
        else
            return Direction.Horizontal;
    }
    public static Direction GetIsReverse(this int direction, HorizontalDirection normalDirection)
    {
        if (direction == (int)normalDirection)
            return Direction.None;
        else
            return Direction.Horizontal;
    }

    public static Direction GetIsReverse(this VerticalDirection direction, VerticalDirection normalDirection)
    {
        if (direction == normalDirection)
            return Direction.None;
        else
            return Direction.Vertical;
    }
    public static Direction GetIsReverse(this int direction, VerticalDirection normalDirection)
    {
        if (direction == (int)normalDirection)
            return Direction.None;
        else
            return Direction.Vertical;
    }
}
