/*
 * Drives mouse input through the engine to check Touch3D's events on a 3D collider and
 * SpriteButton's frame counting. Each test starts from a Game stepped once.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TouchTests : EngineTest
{
    public TouchTests()
    {
        new GameObject("Game").AddComponent<Game>();
        Engine.Step();
    }

    [Fact]
    public void Touch3DRaisesItsEventsOnTheBoxUnderTheTouch()
    {
        GameObject box = new GameObject("Box");
        box.AddComponent<BoxCollider>().size = new Vector3(32, 32, 1);
        box.transform.position = new Vector3(100, 0, 0);
        List<string> log = new List<string>();
        // Screen x 292 lies over the box and x 20 does not, so the three frames enter, leave and
        // re-enter it. touchPosition is (100, 0, 0) on the last frame.
        using (Touch3D touch = new Touch3D(Camera.main))
        {
            touch.OnTouchDown += e => log.Add("down " + e.touchObject.name);
            touch.OnTouchEnter += e => log.Add("enter " + e.touchObject.name);
            touch.OnTouchExit += e => log.Add("exit " + e.touchObject.name);
            touch.OnTouchUp += e => log.Add("up " + e.touchObject.name);
            touch.OnTouchAsButton += e => log.Add("button " + e.touchObject.name);
            foreach (float x in new[] { 292, 20, 292 })
            {
                Engine.HoldMouse(x, 108);
                Engine.Step();
            }
            Assert.Equal(new Vector3(100, 0, 0), touch.touchPosition);
            Engine.ReleaseMouse();
            Engine.Step();
        }
        // Releasing over the box raises exit, then up, then button.
        Assert.Equal(new[] { "down Box", "enter Box", "exit Box", "enter Box", "exit Box", "up Box", "button Box" }, log);
    }

    [Fact]
    public void SpriteButtonCountsTheFramesATouchBegunOnItStaysThere()
    {
        SpriteButton button = new GameObject().AddComponent<SpriteButton>();
        button.sprite = Resource.Sprite.Map.CollisionTile.Load();
        button.transform.localPosition = new Vector3(50, 0, 0);
        // DoUpdate is called by hand after each step, so the count reflects that frame's touch.
        button.Run();
        List<int> counts = new List<int>();
        foreach (float x in new[] { 252, 252, 0 })
        {
            Engine.HoldMouse(x, 113);
            Engine.Step();
            button.DoUpdate();
            counts.Add(button.touchCount);
        }
        // The count grows while the touch stays on the button and drops to 0 once it moves off.
        // isBeginButton stays set until release.
        Assert.Equal(new[] { 1, 2, 0 }, counts);
        Assert.True(button.isBeginButton);
        Engine.ReleaseMouse();
        Engine.Step();
        button.DoUpdate();
        Assert.False(button.isBeginButton);
    }
}
