/*
 * Runs the title screen as a three-state machine. Running it centers the camera, plays the intro
 * music followed by the main track and starts a fade-in of 30. Once that fade routine ends, a
 * pause or attack press plays the start sound and speeds up the text blink. It then fades the
 * music and the screen out over 60, and when that fade ends the scene switches to the field.
 */
using UnityEngine;

public class TitleScene : Scene
{
    [SerializeField]
    TitleGraphics graphics;

    /// <summary>
    /// States only advance: FadeIn, then ToStart, then Start.
    /// </summary>
    enum Stat
    {
        FadeIn,
        ToStart,
        Start,
    }

    Stat stat;

    Routine fadeinRoutine;
    Routine fadeOutRoutine;
    protected override void
    SceneInitialize()
    {
        AddChildBehaviour(graphics);

        // The map is loaded once here and handed to the field through nextMapData.
        MapAssetLoader loader = new MapAssetLoader(Resource.JSON.Map.Taikenban);
        loader.Load();
        MapCommon.nextMapData = loader.mapData;
    }

    protected override void
    SceneRun()
    {
        Common.camera.main.position = Vector2.zero;

        BGM.Play(Music.opening_intro,Music.opening_main);
        fadeinRoutine = new Routine(Common.screenEffect.fadePlane.FadeIn(30));

        stat = Stat.FadeIn;
    }

    protected override void
    SceneUpdate()
    {
        switch (stat)
        {
            case Stat.FadeIn:
                UpdateFadein();
                break;
            case Stat.ToStart:
                UpdateToStart();
                break;
            case Stat.Start:
                UpdateStart();
                break;
        }
    }

    private void
    UpdateFadein()
    {
        if (fadeinRoutine.isRunning)
        {
            return;
        }

        stat = Stat.ToStart;
    }

    private void
    UpdateToStart()
    {
        // Either the pause or the attack input starts the game.
        if (InputController.pauseFrameCount != 1 && InputController.attackFrameCount != 1)
        {
            return;
        }

        Sound.se_start.Play();

        graphics.isStarting = true;
        BGM.FadeOut(60);
        fadeOutRoutine = new Routine(Common.screenEffect.fadePlane.FadeOut(60));
       
        stat = Stat.Start;
    }

    private void
    UpdateStart()
    {
        // fadeOutRoutine is assigned before the state becomes Start, so it is not null here.
        if (fadeOutRoutine.isRunning)
        {
            return;
        }

        MapCommon.nextMap = Resource.JSON.Map.LoadTestMap;
        ChangeScene(SceneManager.field);
    }

    protected override void
    SceneStop()
    {
        // Both routines are created again before being read: in SceneRun and in UpdateToStart.
        fadeinRoutine = null;
        fadeOutRoutine = null;
    }
}
