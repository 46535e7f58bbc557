using UnityEngine;

/// <summary>
/// The game's keys, read once a frame by InputManager: a frame count is how many frames the key
/// has been held, 0 while it is up.
/// </summary>
public static class InputController
{
    public static int pauseFrameCount { get; private set; }
    public static int attackFrameCount { get; private set; }
    public static Vector2 crossVector { get; private set; }

    public static void Update()
    {
        pauseFrameCount = Input.GetKey(KeyCode.Escape) ? pauseFrameCount + 1 : 0;
        attackFrameCount = Input.GetKey(KeyCode.Z) ? attackFrameCount + 1 : 0;
        crossVector = new Vector2(Axis(KeyCode.LeftArrow, KeyCode.RightArrow), Axis(KeyCode.DownArrow, KeyCode.UpArrow));
    }

    private static float Axis(KeyCode minus, KeyCode plus)
    {
        return (Input.GetKey(plus) ? 1 : 0) - (Input.GetKey(minus) ? 1 : 0);
    }
}
