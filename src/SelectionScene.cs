using System;
using UnityEngine;

/// <summary>
/// A scene of choices: the cross key's down and up move through them on the first frame of a
/// press, wrapping; attack picks the current one. onEnd is called once the scene has stopped.
/// </summary>
public abstract class SelectionScene : Scene
{
    [SerializeField]
    private int selectionCount;

    private Action onEnd;
    private float lastCrossY;

    protected int selection
    {
        get;
        private set;
    }

    public void
    Run(Action onEnd)
    {
        this.onEnd = onEnd;
        Run();
    }

    protected sealed override void
    SceneRun()
    {
        // Every opening starts at the first choice.
        selection = 0;
        SelectionSceneRun();
    }

    protected sealed override void
    SceneUpdate()
    {
        float crossY = InputController.crossVector.y;
        if (lastCrossY == 0 && crossY != 0)
        {
            // Down (negative y) goes to the next choice, up to the one before.
            selection = (selection - (int)Mathf.Sign(crossY) + selectionCount) % selectionCount;
        }
        lastCrossY = crossY;

        if (InputController.attackFrameCount == 1)
        {
            OnSelected();
            return;
        }
        SelectionSceneUpdate();
    }

    protected sealed override void
    SceneStop()
    {
        onEnd();
    }

    protected virtual void
    SelectionSceneRun()
    {
    }

    protected virtual void
    SelectionSceneUpdate()
    {
    }

    protected virtual void
    OnSelected()
    {
    }
}
