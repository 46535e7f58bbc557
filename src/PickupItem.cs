/// <summary>
/// An item placed on the map by its ItemID, held by PickupItemManager.
/// </summary>
public class PickupItem : Actor
{
    protected override void
    ActorInitialize()
    {
        PickupItemManager.Add(this);
    }
}
