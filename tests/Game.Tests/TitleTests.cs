/*
 * Starts a Game for each test and steps the engine frame by frame to check the title scene:
 * fade-in, blinking start text, music timing, the key press that moves to the field scene, and
 * cloud drift. Clowds and Source look up the title's clouds and the audio source holding a named
 * clip.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests : EngineTest
{
    Game game;

    public TitleTests()
    {
        // Each test gets a fresh Game before any frame is stepped.
        game = new GameObject("Game").AddComponent<Game>();
    }

    TitleClowd[] Clowds()
    {
        return SceneManager.title.GetComponentsInChildren<TitleClowd>();
    }

    AudioSource Source(Component owner, string clip)
    {
        // First throws when no source under the owner holds that clip.
        return owner.GetComponentsInChildren<AudioSource>().First(a => a.clip != null && a.clip.name == clip);
    }

    [Fact]
    public void TheTitleFadesInAndGoesToTheFieldOnAPress()
    {
        Engine.Step(40);
        Assert.True(SceneManager.title.isRunning);
        Assert.Contains("Taikenban", MapCommon.nextMapData.name);
        Assert.Equal(15, Clowds().Length);
        string view = Engine.View();
        Assert.Contains("oneshot opening_intro", view);
        Assert.EndsWith("a=0", view.Split('\n').First(l => l.StartsWith("ScreenCurtain")).TrimEnd());
        MeshRenderer startText = SceneManager.title.GetComponentInChildren<MeshRenderer>();
        // The start text blinks, so its enabled flag flips within 20 frames.
        bool shown = startText.enabled;
        Engine.Step(20);
        Assert.NotEqual(shown, startText.enabled);
        AudioSource main = Source(game.GetComponentInChildren<BGM>(), "opening_main");
        // The main theme is still silent after 60 frames and playing by frame 62.
        Assert.False(main.isPlaying);
        Engine.Step(2);
        Assert.True(main.isPlaying);

        Engine.Press(KeyCode.Z);
        Engine.Step();
        Assert.True(Source(game.GetComponentInChildren<Sound>(), "se_start").isPlaying);
        Engine.Step(30);
        // Thirty frames after the press, the theme is partway faded while the title still runs.
        Assert.True(main.volume < 1 && main.volume > 0);
        Assert.True(SceneManager.title.isRunning);
        Assert.False(SceneManager.field.isRunning);

        // Within 32 more frames the title is deactivated and the field runs.
        // GetComponentsInChildren skips inactive objects by default, so no clouds are found.
        Engine.Step(32);
        Assert.False(SceneManager.title.isRunning || SceneManager.title.gameObject.activeSelf);
        Assert.True(SceneManager.field.isRunning && SceneManager.field.gameObject.activeSelf);
        Assert.Empty(Clowds());
    }

    [Fact]
    public void OnlyTheFirstFrameOfAPressAfterTheFadeInStarts()
    {
        // A key held from the first frame never starts the game, however long it is held.
        Engine.Hold(KeyCode.Z);
        Engine.Step(140);
        Assert.True(SceneManager.title.isRunning);

        Engine.Release(KeyCode.Z);
        // A fresh Escape press starts it as well.
        Engine.Press(KeyCode.Escape);
        Engine.Step(63);
        Assert.True(SceneManager.field.isRunning);
    }

    [Fact]
    public void CloudsDriftRightAndGoOnceOffScreen()
    {
        Engine.Step(2);
        TitleClowd clowd = Clowds()[0];
        // Clouds move 0.5 per frame, so 223.25 becomes 223.75. The next step destroys the cloud,
        // and Unity's bool conversion on a destroyed object gives false.
        clowd.transform.localPosition = new Vector3(223.25f, 0, 0);
        Engine.Step();
        Assert.Equal(223.75f, clowd.transform.localPosition.x);
        Assert.True(clowd);
        Engine.Step();
        Assert.False(clowd);
        Engine.Step(96);
        // A new cloud appears at x -224, height 60.
        Assert.Equal(new Vector3(-224, 60, 0), Clowds().Last().transform.localPosition);
    }
}
