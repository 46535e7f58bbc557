/*
 * Starts a Game on a blank scene and checks what one frame builds: the managers in order, the
 * frame rate, the tile size, cameras fitted to the screen, and the title as the only running
 * scene. The second test holds keys and the mouse, then reads the per-frame counters and touch
 * events that InputController and Touch2D expose.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameStartTests : EngineTest
{
    /// <summary>
    /// The virtual resolution stays 384 by 216. On a 432-high screen the main camera keeps 216
    /// rows, centred with (432 - 216) / 2 = 108 below, while the resized and text cameras take half
    /// the screen height, 108 or 216.
    /// </summary>
    [Theory]
    [InlineData(384, 216, 108, 0)]
    [InlineData(384, 432, 216, 108)]
    public void GameBuildsTheSystemAndRunsTheTitle(int screenWidth, int screenHeight, float resizedSize, float mainRectY)
    {
        Screen.SetResolution(screenWidth, screenHeight, false);
        Game game = new GameObject("Game").AddComponent<Game>();
        Engine.Step();

        string[] children = Enumerable.Range(0, game.transform.childCount).Select(i => game.transform.GetChild(i).name).ToArray();
        Assert.Equal(new[] { "Debuglog", "CameraManager", "ScreenEffectManager", "AudioManager", "InputManager", "GUIManager", "SceneManager" }, children);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(new IntVector2(16, 16), MapCommon.tileSize);
        Assert.Equal(new Vector2(384, 216), Window.resolution);

        Camera main = Common.camera.main.camera;
        Assert.Same(main, Camera.main);
        Assert.Equal(GameLayer.mainLayerMask, main.cullingMask);
        Assert.Equal(108, main.orthographicSize);
        Assert.Equal(new Rect(0, mainRectY, 384, 216), main.pixelRect);
        Assert.Equal(resizedSize, Common.camera.resized.camera.orthographicSize);
        Assert.Equal(resizedSize, Common.camera.text.camera.orthographicSize);

        Assert.NotNull(game.GetComponentInChildren<ScreenEffectCamera>());
        Assert.Same(GUICamera.cam.transform, game.GetComponentInChildren<PlayerInterface>().transform.parent);
        Assert.Equal(PlayerCommon.defaultLife, PlayerInterface.life.value);
        Assert.Equal(PlayerCommon.defaultLife, PlayerInterface.life.max);

        Assert.True(SceneManager.title.isRunning && SceneManager.title.gameObject.activeSelf);
        // The other scenes stay both stopped and inactive until one is changed to.
        foreach (Scene scene in new Scene[] { SceneManager.field, SceneManager.pause, SceneManager.dead })
        {
            Assert.False(scene.isRunning || scene.gameObject.activeSelf);
        }
    }

    [Fact]
    public void InputFollowsTheKeysAndTheMouseEachFrame()
    {
        Screen.SetResolution(768, 432, false);
        new GameObject("Game").AddComponent<Game>();
        Engine.Step();

        Engine.Hold(KeyCode.Escape);
        Engine.Hold(KeyCode.LeftArrow);
        Engine.Hold(KeyCode.UpArrow);
        // Press counts for one frame only, so attackFrameCount is 1 after this step and 0 two
        // frames later, while the held Escape reaches 3.
        Engine.Press(KeyCode.Z);
        Engine.Step();
        Assert.Equal(1, InputController.attackFrameCount);
        Assert.Equal(new Vector2(-1, 1), InputController.crossVector);
        // Left and right held together cancel, leaving x at 0.
        Engine.Hold(KeyCode.RightArrow);
        Engine.Step(2);
        Assert.Equal(3, InputController.pauseFrameCount);
        Assert.Equal(0, InputController.attackFrameCount);
        Assert.Equal(new Vector2(0, 1), InputController.crossVector);
        Engine.Release(KeyCode.Escape);
        Engine.Step();
        Assert.Equal(0, InputController.pauseFrameCount);

        // The mouse is read in virtual pixels from the screen's centre: half of them on a screen twice as big.
        var log = new List<string>();
        System.Action<Touch2DEventArgs> down = e => log.Add("down " + e.touchScreenPosition);
        System.Action<Touch2DEventArgs> touching = e => log.Add("touching " + Touch2D.touchFrameCount);
        System.Action<Touch2DEventArgs> up = e => log.Add("up " + Touch2D.touchFrameCount);
        // Touch2D's events are static, so the handlers are removed in finally to stop them logging
        // in later tests.
        Touch2D.OnTouchDown += down;
        Touch2D.Touching += touching;
        Touch2D.OnTouchUp += up;
        try
        {
            // The screen is 768 by 432, twice 384 by 216, so (404, 176) lies (20, -40) from the
            // centre (384, 216) and halves to (10, -20).
            Engine.HoldMouse(404, 176);
            Engine.Step(2);
            Assert.Equal(new Vector2(10, -20), Touch2D.touchVirtualPosition);
            Engine.ReleaseMouse();
            Engine.Step(2);
        }
        finally
        {
            Touch2D.OnTouchDown -= down;
            Touch2D.Touching -= touching;
            Touch2D.OnTouchUp -= up;
        }
        Assert.Equal(new[] { "down " + new Vector2(404, 176), "touching 1", "touching 2", "up 0" }, log);
    }
}
