/// <summary>
/// Keeps the one player, built when the field first runs and put at the checkpoint on every run.
/// </summary>
public class PlayerActorManger : ManagedBehaviour
{
    public static PlayerActor player
    {
        get;
        private set;
    }

    protected override void
    BeforeRun()
    {
        if (player == null)
        {
            player = Resource.Prefab.Player.Prefab.Build<PlayerActor>();
            AddChildBehaviour(player);
        }

        MoveToCheckPoint();
    }

    public static void
    MoveToCheckPoint()
    {
        player.OuterInitialize(MapCommon.playerCheckPoint.position);
        player.SetDirection(MapCommon.playerCheckPoint.direction);
    }
}
