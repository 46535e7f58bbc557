using System.Collections;
using UnityEngine;

/// <summary>
/// Follows a coroutine: isRunning stays true until the coroutine has ended.
/// </summary>
public class Routine
{
    private class Runner : MonoBehaviour
    {
    }

    private static Runner runner;

    public bool isRunning
    {
        get;
        private set;
    }

    public Routine(Coroutine coroutine)
    {
        isRunning = true;

        if (runner == null)
        {
            runner = BehaviourGenerator.Create<Runner>("Routine");
        }
        runner.StartCoroutine(Wait(coroutine));
    }

    private IEnumerator Wait(Coroutine coroutine)
    {
        yield return coroutine;
        isRunning = false;
    }
}
