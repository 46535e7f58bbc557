/// <summary>
/// Holds the spawned enemies; they are cleared when the field stops.
/// </summary>
public class EnemyManager : ManagedBehaviour
{
    private static EnemyManager myInstance;

    protected override void
    BehaviourInitialize()
    {
        myInstance = this;
    }

    /// <summary>
    /// An enemy added while the field runs starts running at once.
    /// </summary>
    public static void
    Add(Enemy enemy)
    {
        myInstance.AddChildBehaviour(enemy);
        if (myInstance.isRunning)
        {
            enemy.Run();
        }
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
