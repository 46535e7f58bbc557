/// <summary>
/// Holds the enemies' bullets.
/// </summary>
public class EnemyBulletManager : ManagedBehaviour
{
    private static EnemyBulletManager myInstance;

    protected override void
    BehaviourInitialize()
    {
        // Set on Awake, through BehaviourInitialize, so the static ClearAll can reach this
        // instance.
        myInstance = this;
    }

    public static void
    ClearAll()
    {
        myInstance.Clear();
    }
}
