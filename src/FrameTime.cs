/*
 * Turns a frame count into seconds using the shared static frame rate, and formats it as
 * minutes:seconds:hundredths.
 */
using System.Globalization;

public class FrameTime
{
    public static int frameRate = 60;
    public int frameCount { get; set; }
    public float frameCountF { get { return frameCount; } }

    public float secondsF { get { return (float)frameCount / frameRate; } }
    public int seconds { get { return (int)secondsF; } }
    public int centiSeconds
    {
        get
        {
            // Reads the two digits after the point of secondsF rounded to two places; any
            // exception returns 0.
            try { return int.Parse(secondsF.ToString("f2", CultureInfo.InvariantCulture).Split('.')[1]); }
            catch { return 0; }
        }
    }

    public int minutes { get { return seconds / 60; } }  //분
    public int secondsInMinutes { get { return seconds % 60; } } //(초를 분으로 환산. (49초) 

    public FrameTime() : this(0) {}

    public FrameTime(int frameCount)
    {
        this.frameCount = frameCount;
    }

    //time
    public string GetMSM()
    {
        // Example: 3690 frames at 60 fps is 61.5 s, giving "01:01:50".
        return string.Format("{0:d2}:{1:d2}:{2:d2}", minutes, secondsInMinutes, centiSeconds);
    }
}
