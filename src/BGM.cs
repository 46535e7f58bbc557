/*
 * Plays background music through two AudioSources on one object: an intro clip and a looping main
 * clip. Coroutines fade both volumes together, one step per frame. Every entry point is static and
 * goes through the instance stored at initialization, so BehaviourInitialize must run before any
 * call. Each fade stops running coroutines first, so only one fade drives the volume at a time.
 */
using System.Collections;
using UnityEngine;

public class BGM : ManagedBehaviour
{
    private static BGM myInstance;

    public Routine fadeinRoutine { get; private set; }
    public Routine fadeoutRoutine { get; private set; }

    private AudioSource intro;
    private AudioSource main;

    private bool hasIntro;

    protected override void BehaviourInitialize()
    {
        myInstance = this;
        intro = gameObject.AddComponent<AudioSource>();
        main = gameObject.AddComponent<AudioSource>();
        // Only the main source loops; the intro source is used for one-shot playback.
        main.loop = true;
    }

    public static void Play(AudioData intro, AudioData main)
    {
        myInstance.intro.clip = intro.clip;
        myInstance.intro.volume = 1f;

        myInstance.main.clip = main.clip;
        myInstance.main.volume = 1f;

        myInstance.intro.PlayOneShot(intro.clip);
        // The main track is delayed by the intro's length in seconds, so it starts as the intro
        // ends.
        myInstance.main.PlayDelayed(intro.length);
    }

    public static void Play(AudioData bgm)
    {
        myInstance.intro.clip = null;
        myInstance.intro.volume = 1f;

        myInstance.main.clip = bgm.clip;
        myInstance.main.volume = 1f;

        myInstance.main.Play();
    }

    public static Coroutine FadeIn(AudioData bgm, int frame)
    {
        Play(bgm);
        // The coroutine runs synchronously up to its first yield, so the volume drops from the 1
        // set by Play to 0 within this call.
        myInstance.StopAllCoroutines();
        return myInstance.StartCoroutine(myInstance.FadeInRoutine(frame));
    }

    public static Coroutine FadeIn(AudioData intro, AudioData main, int frame)
    {
        Play(intro, main);
        myInstance.StopAllCoroutines();
        return myInstance.StartCoroutine(myInstance.FadeInRoutine(frame));
    }

    private IEnumerator FadeInRoutine(int frame)
    {
        float currentVolume = 0;
        for (int i = 0; i <= frame; i++)
        {
            // Steps through frame+1 values, one per frame: with frame 4 the volume goes 0, 0.25,
            // 0.5, 0.75, 1.
            currentVolume = (float)i/frame;
            intro.volume = currentVolume;
            main.volume = currentVolume;
            yield return null;
        }
    }

    public static Coroutine FadeOut(int frame)
    {
        myInstance.StopAllCoroutines();
        return myInstance.StartCoroutine(myInstance.FadeOutRoutine(frame));
    }

    private IEnumerator FadeOutRoutine(int frame)
    {
        float currentVolume = 0;
        for (int i = 0; i <= frame; i++)
        {
            // Ends at volume 0 but leaves both sources playing.
            currentVolume = 1f - (float)i / frame;
            intro.volume = currentVolume;
            main.volume = currentVolume;
            yield return null;
        }
    }
}
