/*
 * Runs a small state machine for one Actor. Callers register an action for each enum value and
 * request a new state or animation, and the owning actor applies those requests once per frame.
 * UpdateStat switches the state, resets or advances its frame counter and runs the state's action.
 * UpdateAnimation swaps Animator triggers named after the enum value. A request is only stored
 * until the next of these calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class ActorStat
{
    private readonly Actor actor;

    /// <summary>
    /// Keys are boxed enum values, so equal numbers from different enum types stay separate keys.
    /// </summary>
    private readonly Dictionary<Enum, Action> statUpdates;

    public Enum currentStat
    {
        get;
        private set;
    }
    public Enum currentAnimation
    {
        get;
        private set;
    }

    public int statFrameCount
    {
        get;
        private set;
    }
    public int animationFrameCount
    {
        get;
        private set;
    }

    private Enum nextStat;
    private Enum nextAnimation;

    public
    ActorStat(Actor actor)
    {
        this.actor = actor;

        statUpdates = new Dictionary<Enum, Action>();
    }

    //レイヤーのステートに影響されたステートの更新処理
    public void
    UpdateStat()
    {
        // Until the first ChangeStat nothing runs and statFrameCount stays 0.
        if(nextStat == null)
        {
            return;
        }

        bool changeFlag = false;

        if(currentStat == null)
        {
            changeFlag = true;
        }

        else if (!currentStat.Equals(nextStat))
        {
            changeFlag = true;
        }

        if (changeFlag)
        {
            // After Change(X), the frame that applies it reads 0, and the next two frames without
            // a new request read 1 and 2.
            statFrameCount = 0;
            currentStat = nextStat;
        }
        else
        {
            ++statFrameCount;
        }

        //登録したActionを実行
        if(currentStat != null)
            statUpdates[currentStat]();
    }

    public void
    UpdateAnimation()
    {
        if(actor.animator == null)
        {
            return;
        }

        if(nextAnimation == null)
        {
            return;
        }

        bool changeFlag = false;

        if (currentAnimation == null)
        {
            changeFlag = true;
        }

        else if(!currentAnimation.Equals(nextAnimation))
        {
            changeFlag = true;
        }

        if(changeFlag)
        {
            animationFrameCount = 0;

            if (currentAnimation != null)
            {
                // Trigger names come from the enum value's ToString, so the Animator Controller
                // needs a trigger named exactly like each member; resetting the old trigger keeps
                // a pending one from firing after the switch.
                actor.animator.ResetTrigger(currentAnimation.ToString());
            }

            if(nextAnimation != null)
                actor.animator.SetTrigger(nextAnimation.ToString());

            currentAnimation = nextAnimation;
        }
        else
        {
            ++animationFrameCount;
        }
    }
    

    //更新処理を登録(addMethodパターン)
    public void 
    Add(Enum stat, Action updateAction)
    {
        // Dictionary.Add throws for a stat registered twice. Every stat later passed to ChangeStat
        // needs an entry here, because UpdateStat indexes the dictionary directly.
        statUpdates.Add(stat, updateAction);
    }
    
    
    public void
    Change(Enum newStat)
    {
        ChangeStat(newStat);
        // Uses one enum value for both the state and its animation trigger.
        ChangeAnimation(newStat);
    }

    public void
    ChangeStat(Enum newStat)
    {
        nextStat = newStat;
    }

    public void
    ChangeAnimation(Enum newAnimation)
    {
        nextAnimation = newAnimation;
    }
}
