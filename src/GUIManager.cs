/// <summary>
/// On Awake, puts a new GUICamera under itself, then gives GUICamera.Add a built PlayerInterface.
/// </summary>
public class GUIManager : ManagedBehaviour
{
    protected override void BehaviourInitialize()
    {
        AddChildComponent(BehaviourGenerator.Create<GUICamera>());
        GUICamera.Add(Resource.Prefab.GUI.PlayerInterface.Build<PlayerInterface>());
    }
}
