/*
 * Counts Update and FixedUpdate calls. Once a second or more has passed since the last reset, both
 * counts become the displayed rates and counting restarts. The rates are drawn through Debuglog's
 * OnDrawGUI for as long as the component exists.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
    int frameCount = 0;
    int fixedFrameCount = 0;
    float startTime = 0f;
    int currentFPS = 0;
    int currentFixedFPS = 0;

    void Awake()
    {
        Debuglog.OnDrawGUI += OnDrawGUI;
        startTime = Time.time;
    }

    void Update()
    {
        frameCount++;

        // Time.time is scaled game time, so changing the time scale changes the length of the
        // window.
        if (Time.time - startTime >= 1f)
        {
            currentFPS = frameCount;
            currentFixedFPS = fixedFrameCount;
            frameCount = 0;
            fixedFrameCount = 0;
            startTime = Time.time;
        }
    }

    void FixedUpdate()
    {
        fixedFrameCount++;    
    }

    void OnDestroy()
    {
        Debuglog.OnDrawGUI -= OnDrawGUI;
    }

    void OnDrawGUI()
    {
        GUILayout.Label(string.Format("FPS : {0}", currentFPS));
        GUILayout.Label(string.Format("fixedFPS : {0}", currentFixedFPS));
    }
}
