/*
 * Exercises the audio classes through Engine.Step and the text of Engine.View: playing, one-shot,
 * delayed and stopped clips at their default volume of 0.6, intro-then-loop sequencing,
 * frame-by-frame BGM fades, and loop-tester images scaled by output level. The constructor gives
 * each test an AudioManager, whose children hold the BGM sources that the fade test reads.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AudioTests : EngineTest
{
    private readonly AudioManager manager;

    public AudioTests()
    {
        manager = new GameObject("AudioManager").AddComponent<AudioManager>();
    }

    [Fact]
    public void AudioDataPlaysStopsAndItsCoroutineEndsWithTheClip()
    {
        // Play returns an enumerator, which the test runs as a Routine to see when the clip ends;
        // the explicit 0.3 replaces the 0.6 the other clips show.
        Routine played = new Routine(Sound.se_jump.Play(0.3f));
        Sound.se_hit.PlayOnce();
        Music.gameover.PlayDelayed(0.5f);
        Music.test_stage.Play();
        Engine.Step();
        Assert.True(played.isRunning);
        Assert.Contains("audio se_jump vol 0.3 playing", Engine.View());
        Assert.Contains("audio se_hit vol 0.6 stopped oneshot se_hit", Engine.View());
        Assert.Contains("audio gameover vol 0.6 waiting loop", Engine.View());

        // Six more steps outlast se_jump, so its routine ends and its source reads as stopped.
        Engine.Step(6);
        Assert.False(played.isRunning);
        Assert.Contains("audio se_jump vol 0.3 stopped", Engine.View());
        Music.test_stage.Stop();
        Assert.Contains("audio test_stage vol 0.6 stopped", Engine.View());
        // A loader destroyed with its object does not keep StopAll from stopping the rest.
        GameObject gone = new GameObject();
        gone.AddComponent<Sound>();
        UnityEngine.Object.Destroy(gone);
        Engine.Step();
        Music.test_stage.Play();
        AudioLoader.StopAll();
        // test_stage was started again just before, so StopAll must stop it despite the destroyed
        // loader.
        Engine.Step(40);
        Assert.DoesNotContain("playing", Engine.View());
    }

    [Fact]
    public void IntroThenLoopingMainFromBgmSoundAndMusic()
    {
        // BGM plays at volume 1 and Music and Sound at 0.6; each intro sounds as a one-shot while
        // its main waits on a looping source.
        BGM.Play(Music.opening_intro, Music.opening_main);
        Music.PlayIntroAndLoop(Music.opening_intro, Music.test_stage);
        Sound.PlayIntroAndLoop(Sound.se_start, Sound.se_land);
        Engine.Step();
        string view = Engine.View();
        Assert.Contains("audio opening_intro vol 1 stopped oneshot opening_intro | audio opening_main vol 1 waiting loop", view);
        Assert.Contains("audio opening_intro vol 0.6 stopped loop oneshot opening_intro", view);
        Assert.Contains("audio test_stage vol 0.6 waiting loop", view);
        Assert.Contains("audio se_land vol 0.6 waiting", view);
        // se_land starts within six more steps, after se_start, and the looping mains start within
        // 54 steps after that.
        Engine.Step(6);
        Assert.Contains("audio se_land vol 0.6 playing", Engine.View());
        Engine.Step(54);
        Assert.Contains("audio opening_main vol 1 playing loop", Engine.View());
        Assert.Contains("audio test_stage vol 0.6 playing loop", Engine.View());
    }

    [Fact]
    public void BgmFadesTheVolumeOverFrames()
    {
        // Volume is sampled before each step, so a fade over 4 frames gives five samples rising by
        // 0.25 on the second source.
        AudioSource[] sources = manager.GetComponentInChildren<BGM>().GetComponentsInChildren<AudioSource>();
        List<float> volumes = new List<float>();
        Routine fade = new Routine(BGM.FadeIn(Music.test_stage, 4));
        while (fade.isRunning)
        {
            volumes.Add(sources[1].volume);
            Engine.Step();
        }
        Assert.Equal(new[] { 0f, 0.25f, 0.5f, 0.75f, 1f }, volumes);
        Assert.Contains("audio test_stage vol 1 playing loop", Engine.View());
        // FadeOut leaves the volume at 1 until the next step, and two steps later both BGM sources
        // are silent.
        BGM.FadeOut(2);
        Assert.Equal(1f, sources[1].volume);
        Engine.Step(2);
        Assert.Equal(0f, sources[0].volume);
        Assert.Equal(0f, sources[1].volume);
    }

    [Fact]
    public void LoopTesterScalesItsImagesByTheOutputLevel()
    {
        // Each clip is one second at a constant level; after 40 steps the intro image is at half
        // scale, and 70 steps later it is at zero while the main images are at unit size, possibly
        // mirrored in x.
        BGMLoopTester tester = new GameObject().AddComponent<BGMLoopTester>();
        tester.intro = Clip(0.1f);
        tester.main = Clip(1f);
        Engine.Step(40);
        GameObject intro = (GameObject)Field(tester, "introImage");
        Assert.True(intro.transform.localScale == new Vector3(0.5f, 0.5f, 0.5f));
        Engine.Step(70);
        Assert.Equal(Vector3.zero, intro.transform.localScale);
        foreach (GameObject image in (List<GameObject>)Field(tester, "mainImages"))
        {
            Assert.Equal(1f, Math.Abs(image.transform.localScale.x));
            Assert.Equal(1f, image.transform.localScale.y);
        }
        Assert.Contains("MainImage (3, -2, 0) Default | sprite GohYah", Engine.View());
    }

    private static AudioClip Clip(float level)
    {
        // 8000 samples at 8000 Hz on one channel make one second, and ConvertAll ignores each zero
        // and fills every sample with level.
        AudioClip clip = AudioClip.Create("tone", 8000, 1, 8000, false);
        clip.SetData(Array.ConvertAll(new float[8000], x => level), 0);
        return clip;
    }

    private static object Field(object o, string name)
    {
        // Reads a private instance field by name; a wrong name makes GetField return null, so the
        // call throws NullReferenceException.
        return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
    }

}
