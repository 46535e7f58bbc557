/// <summary>
/// Game updates it before the scenes update themselves, so they read this frame's input.
/// </summary>
public class InputManager : ManagedBehaviour
{
    protected override void
    BeforeUpdate()
    {
        InputController.Update();
        Touch2D.Update();
    }
}
