/*
 * Animates the title screen. Each run clears the starting flag and spawns 15 randomly placed
 * clouds. Each update blinks the start text and adds another cloud every 100 frames, and stopping
 * destroys the clouds still alive. TitleScene sets isStarting after the start input so the text
 * blinks faster.
 */
using System.Collections.Generic;
using UnityEngine;

public class TitleGraphics : ManagedBehaviour
{
    [SerializeField]
    private MeshRenderer startText;

    private List<TitleClowd> clowds;

    public bool isStarting;

    protected override void
    AfterRun()
    {
        isStarting = false;
        InitializeClowd();
    }

    protected override void
    AfterUpdate()
    {
        StartTextUpdate();
        ClowdUpdate();
    }

    private void
    StartTextUpdate()
    {
        

        if(isStarting)
        {
            // With isStarting the text toggles every 6 frames, otherwise every 20; at 60 frames
            // per second that is every 0.1 s instead of every third of a second.
            if(Time.frameCount % 6 == 0)
            {
                startText.enabled = !startText.enabled;
            }
        }
        else if (Time.frameCount % 20 == 0)
        {
            startText.enabled = !startText.enabled;
        }
    }

    private void
    ClowdUpdate()
    {
        if(Time.frameCount % 100 == 0)
        {
            CreateClowd();
        }
    }

    protected override void
    AfterStop()
    {
        foreach(TitleClowd clowd in clowds)
        {
            // Unity's equality makes destroyed objects compare equal to null, so clouds already
            // gone are skipped.
            if(clowd != null)clowd.gameObject.Destroy();
        }
    }

    //雲のエフェクトを追加するならここに書く
    private TitleClowd
    CreateClowd()
    {
        TitleClowd clowd = Resource.Prefab.Effect.Clowd.Build<TitleClowd>();
        clowd.transform.parent = transform;
        clowds.Add(clowd);

        return clowd;
    }

    //雲の初期化を制御するならここに書く
    private void
    InitializeClowd()
    {
        // A fresh list on each run drops the references left from the previous stop.
        clowds = new List<TitleClowd>();

        for (int i = 0; i < 15; i++)
        {
            // Only these first 15 clouds get RndPosition; clouds added later by ClowdUpdate are
            // not repositioned here.
            CreateClowd().RndPosition();
        }
    }
}
