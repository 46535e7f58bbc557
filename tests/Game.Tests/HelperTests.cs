/*
 * Checks the helper types and extension methods: Angle conversion and ordering, number, vector,
 * direction and time helpers, array resizing, IntVector2 arithmetic, resource handles, layer
 * masks, and how Window fits a virtual resolution onto the screen.
 */
using System;
using UnityEngine;
using Xunit;

public class HelperTests : EngineTest
{
    [Fact]
    public void AnglesReadTheTableInAnyTurnAndOrderByValue()
    {
        Angle a = new Angle(-Mathf.PI / 2, DegOrRad.Radian);
        Assert.Equal(-90f, a.deg, 3);
        Assert.Equal(270f, a.in360, 3);
        Assert.Equal(-1f, a.sin, 3);
        // Sin and Cos take degrees in any turn: 390 acts as 30 and -300 as 60, and both give 0.5.
        Assert.Equal(0.5f, Angle.Sin(390f), 3);
        Assert.Equal(0.5f, Angle.Cos(-300f), 3);
        Assert.Equal(1f, Angle.Tan(45f), 3);

        Angle[] angles = { new Angle(30, DegOrRad.Degree), a, new Angle() };
        Array.Sort(angles);
        Assert.Equal(new[] { -90f, 0f, 30f }, Array.ConvertAll(angles, x => (float)x));
        Assert.True(a.CompareTo((object)0f) < 0);
    }

    [Fact]
    public void SmallHelpersGiveTheirValues()
    {
        // Zero counts as positive, and 2.5 rounds to the even 2.
        Assert.Equal(1, 0.Sign());
        Assert.Equal(2f, 2.5f.Round());
        Assert.Equal(new Vector2(-1, 2), new Vector2(1, 2).ReverceHorizontal());
        // (-3, 20) is clamped into 0 to 16 on each axis.
        Assert.Equal(new Vector2(0, 16), new Vector2(-3, 20).Limit(0, 0, 16, 16));
        Assert.True(5.isBetween(10, 0));
        Assert.False(11f.isBetween(0, 10));
        Assert.Equal(HorizontalDirection.Left, HorizontalDirection.Right.Reverse());
        Assert.Equal(Direction.Horizontal, (-1).GetIsReverse(HorizontalDirection.Right));
        Assert.Equal(Direction.None, VerticalDirection.Up.GetIsReverse(VerticalDirection.Up));
        // At 60 frames a second, 3750 frames are 62.5 seconds: one minute, two seconds and fifty
        // hundredths.
        Assert.Equal("01:02:50", new FrameTime(3750).GetMSM());

        // Resize keeps the overlapping cells, drops the second column and fills the new row with
        // 0.
        int[,] resized = new int[,] { { 1, 2 }, { 3, 4 } }.Resize(3, 1);
        Assert.Equal(new[] { 1, 3, 0 }, new[] { resized[0, 0], resized[1, 0], resized[2, 0] });
        Assert.Equal(1, resized.GetLength(1));

        // Building from a Vector2 truncates toward zero, and dividing by an int uses integer
        // division, so -1 / 2 is 0; dividing by a float keeps the fractions.
        IntVector2 v = new IntVector2(new Vector2(3.7f, -1.2f));
        Assert.Equal(new Vector2(3, -1), (Vector2)v);
        Assert.Equal(new Vector2(1, 0), (Vector2)(v / 2));
        Assert.Equal(new Vector2(1.5f, -0.5f), v / 2f);
    }

    [Fact]
    public void ResourceHandlesLoadCopyAndBuild()
    {
        Assert.Equal(new Rect(0, 0, 64, 16), Resource.Sprite.Map.CollisionTile.Load().rect);
        Material shared = Resource.Material.ScreenMaterial.Load();
        // Load returns the shared material, while Instantiate makes a new one that shares its
        // texture.
        Material copy = Resource.Material.ScreenMaterial.Instantiate();
        Assert.NotSame(shared, copy);
        Assert.Same(shared.mainTexture, copy.mainTexture);

        GameObject sprite = Resource.Prefab.Sprite.Build();
        Assert.NotSame(sprite, Resource.Prefab.Sprite.Build());
        Assert.Same(sprite.GetComponent<SpriteRenderer>(), sprite.GetSpriteRenderer());
        Assert.Null(Resources.Load<GameObject>("Sprite").Instantiate<Camera>());
        sprite.SetVisible(false);
        Assert.False(sprite.renderer.enabled);
        sprite.Destroy();
        Engine.Step();
        Assert.True(sprite == null);
    }

    [Fact]
    public void LayerMasksLeaveTheScreenGuiAndEffectLayersOutOfTheMainView()
    {
        Assert.Equal(1 << 8, GameLayer.guiLayerMask);
        Assert.Equal(~(1 << 8 | 1 << 9 | 1 << 10), GameLayer.mainLayerMask);
        Assert.Equal(1 << 11, Common.layer.textMask);
    }

    [Theory]
    [InlineData(1280, 720, 640, 960, 400, 0, 480, 720)]
    [InlineData(640, 1280, 640, 960, 0, 160, 640, 960)]
    public void WindowFitsTheVirtualResolutionIntoTheScreen(int w, int h, int vw, int vh, int x, int y, int rw, int rh)
    {
        Screen.SetResolution(w, h, false);
        Window.resolution = new Vector2(vw, vh);
        Camera camera = new GameObject().AddComponent<Camera>();
        Window.OptimizeResolution(camera);
        Assert.Equal(new Rect(x, y, rw, rh), camera.pixelRect);
        Assert.Equal(vh / 2f, camera.orthographicSize);
        Assert.True(Window.deviceToVirtualRaitio == new Vector2(vw / (float)rw, vh / (float)rh));
        Assert.True(Window.virtualToDeviceRaitio == new Vector2(rw / (float)vw, rh / (float)vh));
    }

    [Theory]
    [InlineData(1920, 1200, 0, 60)]
    [InlineData(2560, 1080, 320, 0)]
    public void WindowByDotScalesByAWholeNumber(int w, int h, int x, int y)
    {
        Screen.SetResolution(w, h, false);
        Window.resolution = new Vector2(384, 216);
        Camera camera = new GameObject().AddComponent<Camera>();
        Window.OptimizeResolutionByDot(camera);
        Assert.Equal(new Rect(x, y, 1920, 1080), camera.pixelRect);
    }
}
