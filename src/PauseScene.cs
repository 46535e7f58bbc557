/*
 * Implements the pause overlay. Running it plays the pause sound and clears the title flag;
 * pressing pause again closes it, and choosing an entry acts on it and closes it. FieldScene reads
 * isReturnTitle in its PauseEnd callback.
 */
using UnityEngine;

public class PauseScene : SelectionScene
{
    public bool isReturnTitle
    {
        get; set;
    }

    protected override void
    SelectionSceneRun()
    {
        Sound.se_pose.Play();

        // Cleared on every run so a title request from an earlier pause is not acted on again.
        isReturnTitle = false;
    }

    protected override void
    SelectionSceneUpdate()
    {
        //*Playerの入力が有ったら終了処理
        if (InputController.pauseFrameCount == 1)
        {
            Stop();
        }
    }

    protected override void
    OnSelected()
    {
        switch(selection)
        {
            // Entry 0 only closes the overlay.
            case 0:
                break;
            case 1:
                // From windowed mode, switches to full screen at the monitor's current resolution;
                // from full screen, returns to a 384 by 216 window. The camera keeps 384 by 216 in
                // both cases.
                if (!Screen.fullScreen)
                {
                    Screen.SetResolution(
                    Screen.currentResolution.width, Screen.currentResolution.height, true);

                    Common.camera.SetResolution(384, 216);
                }
                else
                {
                    Screen.SetResolution(384,
                                         216,
                                         false);
                    Common.camera.SetResolution(384, 216);
                }
                break;
            case 2:
                //*タイトル画面に戻る処理
                isReturnTitle = true;
                break;
            case 3:
                // Application.Quit has no effect inside the Unity Editor.
                Application.Quit();
                break;
            default:
                break;
        }
        // Every selection, including unknown ones, closes the overlay.
        Stop();
    }
}
