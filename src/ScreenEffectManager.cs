/*
 * On Awake, records itself as the instance that Common.screenEffect returns and puts a new
 * ScreenEffectCamera under itself. Each fadePlane call returns the fade's coroutine, so a caller
 * can wait for it to end, as Routine does.
 */
using UnityEngine;

public class ScreenEffectManager : ManagedBehaviour
{
    private static ScreenEffectManager myInstance;

    public static ScreenEffectManager GetInstance()
    {
        return myInstance;
    }

    public FadePlane fadePlane { get; private set; }

    protected override void BehaviourInitialize()
    {
        myInstance = this;

        AddChildComponent(BehaviourGenerator.Create<ScreenEffectCamera>());
        fadePlane = new FadePlane();
    }

    /// <summary>
    /// Hands the fades on to ScreenEffectCamera's curtain.
    /// </summary>
    public class FadePlane
    {
        public Coroutine FadeIn(int frame)
        {
            return ScreenEffectCamera.FadeIn(frame);
        }

        public Coroutine FadeOut(int frame)
        {
            return ScreenEffectCamera.FadeOut(frame);
        }
    }
}
