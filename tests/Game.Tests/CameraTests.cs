/*
 * Checks the cameras' static helpers: the background colour, GUI parenting, the screen curtain
 * fading on its own material copy, and the resized camera's screen quad and orthographic sizes for
 * a given screen and target resolution.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CameraTests : EngineTest
{
    [Fact]
    public void BackgroundColourAndGuiChildren()
    {
        Camera background = new GameObject().AddComponent<BackgroundCamera>().camera;
        BackgroundCamera.SetColor(1, 0, 1);
        Assert.Equal(new Color(1, 0, 1), background.backgroundColor);

        GUICamera gui = new GameObject().AddComponent<GUICamera>();
        // The static cam is the camera of the GUICamera just created, and Add reparents the button
        // under that object.
        Assert.Same(gui.camera, GUICamera.cam);
        SpriteButton button = new GameObject().AddComponent<SpriteButton>();
        GUICamera.Add(button);
        Assert.Same(gui.transform, button.transform.parent);
    }

    [Fact]
    public void ScreenEffectCameraFadesItsOwnCopyOfTheCurtain()
    {
        new GameObject().AddComponent<ScreenEffectCamera>();
        ScreenEffectCamera.SetAlpha(0.3f);
        // The curtain uses an instance of the ScreenCurtain material, so SetAlpha leaves the
        // loaded asset at alpha 1.
        Assert.Contains("mesh ScreenCurtain (Instance) tex none a=0.3", Engine.View());
        Assert.Equal(1f, Resources.Load<Material>("ScreenCurtain").color.a);

        List<string> alphas = new List<string>();
        foreach (Func<int, Coroutine> fade in new Func<int, Coroutine>[] { ScreenEffectCamera.FadeIn, ScreenEffectCamera.FadeOut })
        {
            Routine routine = new Routine(fade(2));
            while (routine.isRunning)
            {
                // The alpha is the text after " a=" up to the end of its line, sampled before each
                // step: FadeIn(2) gives 1, 0.5, 0 and FadeOut(2) gives 0, 0.5, 1.
                alphas.Add(Engine.View().Split(" a=")[1].Split('\n')[0]);
                Engine.Step();
            }
        }
        Assert.Equal(new[] { "1", "0.5", "0", "0", "0.5", "1" }, alphas);
    }

    [Fact]
    public void ResizedCameraCropsTheScreenTextureAndTextCameraFollowsItsSize()
    {
        Screen.SetResolution(1920, 1200, false);
        new GameObject().AddComponent<CameraManager>();
        Common.camera.SetResolution(384, 216);
        Mesh quad = Common.camera.resized.transform.Find("Screen").GetComponent<MeshFilter>().sharedMesh;
        // The quad spans 384 by 216 around the centre, and its uv corners keep 0.75 of the width
        // (0.125 to 0.875) and 0.84375 of the height (0.078125 to 0.921875), with each margin
        // centred.
        Assert.Equal(new Vector3(-192, -108, 0), quad.vertices[0]);
        Assert.Equal(new Vector3(192, 108, 0), quad.vertices[2]);
        Assert.Equal(new Vector2(0.125f, 0.078125f), quad.uv[0]);
        Assert.Equal(new Vector2(0.875f, 0.921875f), quad.uv[2]);
        // The text camera takes the same orthographic size as the resized camera, 120 for this
        // screen and target.
        Assert.Equal(120f, Common.camera.resized.camera.orthographicSize);
        Assert.Equal(120f, Common.camera.text.camera.orthographicSize);
    }
}
