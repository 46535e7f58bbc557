/// <summary>
/// An object placed on the map by its EventID.
/// </summary>
public class GameEvent : Actor
{
}
