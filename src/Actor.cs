/*
 * Gives every character a shared lifecycle. Each ManagedBehaviour hook is overridden as sealed,
 * does the common work, then calls a matching virtual Actor hook for subclasses to fill in.
 * Initialization builds the facing direction, an ActorPosition and an ActorStat bound to this
 * actor, a RigidbodyMap sized from the map collider, and the Animator, and only then calls
 * ActorInitialize. Each update steps the rigidbody map, runs the current stat's registered action,
 * the subclass update, then the animation change. The view pass snaps the visual child to whole
 * pixels.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Actor/Actor")]
public class Actor : ManagedBehaviour
{
    /// <summary>
    /// Always -1 or 1: it starts at 1 and is changed only through SetDirection.
    /// </summary>
    public int direction
    {
        get;
        private set;
    }

    public ActorPosition position
    {
        get;
        private set;
    }
    public ActorStat stat
    {
        get;
        private set;
    }

    public RigidbodyMap rigidbodyMap
    {
        get;
        private set;
    }

    public Animator animator
    {
        get;
        private set;
    }

    [SerializeField]
    protected GameObject view;

    [SerializeField]
    private MapCollider _mapCollider;
    public MapCollider mapCollider
    {
        get
        {
            return _mapCollider;
        }
    }
    [SerializeField]
    private CalculationalCollider _actorCollider;
    public CalculationalCollider actorCollider
    {
        get
        {
            return _actorCollider;
        }
        protected set
        {
            _actorCollider = value;
        }
    }

    /// <summary>
    /// Sealed so subclasses hook in through ActorInitialize, which runs last, so position, stat,
    /// rigidbody map and animator can already be used there.
    /// </summary>
    protected sealed override void
    BehaviourInitialize()
    {
        InitializeDirection();
        InitializePosition();
        InitializeStat();
        InitializeRigidbody();
        InitializeAnimator();

        ActorInitialize();
    }

    private void
    InitializeDirection()
    {
        direction = 1;
    }

    private void
    InitializePosition()
    {
        position = new ActorPosition(this);
    }

    private void
    InitializeStat()
    {
        stat = new ActorStat(this);
    }

    private void
    InitializeRigidbody()
    {
        //*コライダーがないことはありえないので
        if (mapCollider == null)
        {
            // Leaves rigidbodyMap null; RigidbodyMapUpdate checks for that on every update.
            return;
        }

        rigidbodyMap = gameObject.AddComponent<RigidbodyMap>();

        //直下でコライダーサイズを計算してしまうと、コライダーのSTARTが動いていないために
        //コライダーの数値が0になってしまうので、更新処理した直後に実行するように変更。
        rigidbodyMap.size = MathEX.Limit(mapCollider.size, 0, 0, MapCommon.tileSize.x, MapCommon.tileSize.y);
        rigidbodyMap.Run();
    }

    private void
    InitializeAnimator()
    {
        // Null when the GameObject has no Animator; pause, resume and ActorStat.UpdateAnimation
        // all check for that.
        animator = GetComponent<Animator>();
    }

    protected virtual void
    ActorInitialize()
    {
    }

    //よそから初期化するときの処理
    public void
    OuterInitialize(Vector2 position)
    {
        // Writes through ActorPosition.global, so this needs position, which exists only after
        // BehaviourInitialize has run.
        this.position.global = position;
    }

    //よそから初期化するときの処理(敵用)
    public void
    OuterInitialize(Vector2 position, int order)
    {
        this.position.global = position;
    }

    protected sealed override void
    BehaviourStart()
    {
        ActorStart();
    }

    protected virtual void
    ActorStart()
    {
    }

    protected sealed override void
    BeforeRun()
    {
        ActorRun();
    }
    protected sealed override void
    AfterRun()
    {
    }

    protected virtual void
    ActorRun()
    {
    }

    protected sealed override void
    BehaviourResume()
    {
        // Re-enables the animator that BehaviourPause disabled, so animation continues from the
        // frame where it froze.
        if (animator != null)
        {
            animator.enabled = true;
        }

        ActorResume();
    }

    protected virtual void
    ActorResume()
    {
    }

    protected sealed override void
    BeforeUpdate()
    {
    }
    protected sealed override void
    AfterUpdate()
    {
        // The order matters: the rigidbody map moves first, then the current stat's action, then
        // ActorUpdate, and the animation last. A ChangeAnimation made in the stat action or in
        // ActorUpdate takes effect this same frame, while a ChangeStat made there is picked up by
        // the next frame's UpdateStat.
        RigidbodyMapUpdate();

        stat.UpdateStat();
        ActorUpdate();
        stat.UpdateAnimation();
    }

    private void
    RigidbodyMapUpdate()
    {
        if (rigidbodyMap != null)
        {
            rigidbodyMap.DoUpdate();
        }
    }

    protected virtual void
    ActorUpdate()
    {
    }

    protected sealed override void
    ViewUpdate()
    {
        // Snapping runs before ActorViewUpdate, so subclasses see the view already placed on the
        // pixel grid.
        SnapPosition();
        ActorViewUpdate();
    }

    private void
    SnapPosition()
    {
        if (view == null)
        {
            return;
        }

        var snapPos = (Vector2)transform.position;
        // Both coordinates are floored to whole pixels. With a scale of 1, (3.7, 2.4) gives (3, 2).
        snapPos.x = Mathf.Floor(snapPos.x / GameCommon.SpriteScale);
        snapPos.y = Mathf.Floor(snapPos.y / GameCommon.SpriteScale);

        // Only the view child moves; the actor's own transform keeps its fractional position, so
        // small movements still add up over frames.
        view.transform.position = VectorEX.ScaleAs(snapPos, GameCommon.SpriteScale);
    }

    protected virtual void
    ActorViewUpdate()
    {
    }

    protected sealed override void
    BehaviourPause()
    {
        // Disabling the animator holds the current animation frame while paused.
        if (animator != null)
        {
            animator.enabled = false;
        }

        ActorPause();
    }

    protected virtual void
    ActorPause()
    {
    }

    protected sealed override void
    BeforeStop()
    {
    }
    protected sealed override void
    AfterStop()
    {
        ActorStop();
    }

    protected virtual void
    ActorStop()
    {
    }

    protected sealed override void
    BeforeDestroy()
    {
    }
    protected sealed override void
    AfterDestroy()
    {
        ActorDestroy();
    }
    protected virtual void
    ActorDestroy()
    {
    }

    public sealed override bool
    TrueDestroy()
    {
        /*Playerの場合、死んでてもgameobject自体は削除しないので、
            他の部分で使うかもしれないカウントをリセットする。
        */
        return base.TrueDestroy();
    }


    public void SetDirection(float directionValue)
    {
        // Mathf.Sign returns 1 for zero and positive values and -1 for negative ones, so
        // SetDirection(-0.3f) gives -1 and SetDirection(0) gives 1.
        direction = (int)Mathf.Sign(directionValue);

        Transformer.SetScale(transform, direction, float.NaN, float.NaN);
    }
}
