/// <summary>
/// Holds the nests of the built map; they are cleared when the field stops.
/// </summary>
public class EnemyNestManager : ManagedBehaviour
{
    private static EnemyNestManager myInstance;

    protected override void
    BehaviourInitialize()
    {
        myInstance = this;
    }

    public static void
    Add(EnemyNest nest)
    {
        myInstance.AddChildBehaviour(nest);
    }

    /// <summary>
    /// Every nest spawns its enemy again.
    /// </summary>
    public static void
    Reset()
    {
        foreach (EnemyNest nest in myInstance.manager)
        {
            nest.Spawn();
        }
    }

    protected override void
    AfterStop()
    {
        Clear();
    }
}
