/// <summary>
/// Builds the scenes and keeps them. They are not its managed children: each scene updates
/// itself, and only runs when it is told to.
/// </summary>
public class SceneManager : ManagedBehaviour
{
    public static TitleScene title { get; private set; }
    public static FieldScene field { get; private set; }
    public static PauseScene pause { get; private set; }
    public static DeadScene dead { get; private set; }

    protected override void BehaviourInitialize()
    {
        AddChildComponent(title = Resource.Prefab.Scene.TitleScene.Build<TitleScene>());
        AddChildComponent(field = Resource.Prefab.Scene.FieldScene.Build<FieldScene>());
        AddChildComponent(pause = Resource.Prefab.Scene.PauseScene.Build<PauseScene>());
        AddChildComponent(dead = Resource.Prefab.Scene.DeadScene.Build<DeadScene>());
    }
}
