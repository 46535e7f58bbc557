public class PlayerActor : Actor
{
    /// <summary>
    /// Set when the death animation has ended; the field reads it to open the death screen.
    /// </summary>
    public bool isDeadEnd
    {
        get;
        set;
    }
}
