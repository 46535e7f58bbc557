/// <summary>
/// The death screen: Continue or Title, with the game-over music while it is open.
/// </summary>
public class DeadScene : SelectionScene
{
    public enum Select
    {
        Continue,
        Title,
    }

    public Select select
    {
        get { return (Select)selection; }
    }

    protected override void
    SelectionSceneRun()
    {
        Music.gameover.Play();
    }

    protected override void
    OnSelected()
    {
        Music.gameover.Stop();
        Stop();
    }
}
