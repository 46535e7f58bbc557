/// <summary>
/// Holds the field's map and object managers, so the field runs, pauses, resumes and stops them
/// together.
/// </summary>
public class DynamicObjectManager : ManagedBehaviour
{
    private static DynamicObjectManager myInstance;

    public static DynamicObjectManager GetInstance()
    {
        return myInstance;
    }

    protected override void
    BehaviourInitialize()
    {
        myInstance = this;

        AddChildBehaviour(BehaviourGenerator.Create<MapManager>());
        AddChildBehaviour(BehaviourGenerator.Create<PlayerActorManger>());
        AddChildBehaviour(BehaviourGenerator.Create<EnemyNestManager>());
        AddChildBehaviour(BehaviourGenerator.Create<EnemyManager>());
        AddChildBehaviour(BehaviourGenerator.Create<EnemyBulletManager>());
        AddChildBehaviour(BehaviourGenerator.Create<PickupItemManager>());
    }
}
