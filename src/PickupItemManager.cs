/// <summary>
/// Holds the placed items; they are cleared when the field stops.
/// </summary>
public class PickupItemManager : ManagedBehaviour
{
    private static PickupItemManager myInstance;

    protected override void
    BehaviourInitialize()
    {
        myInstance = this;
    }

    public static void
    Add(PickupItem item)
    {
        myInstance.AddChildBehaviour(item);
    }

    public static void
    ClearAll()
    {
        myInstance.Clear();
    }

    protected override void
    AfterStop()
    {
        Clear();
    }
}
