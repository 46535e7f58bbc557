/*
 * Drives a tree of behaviours through one lifecycle, with each call passing from this object to
 * its children. Engine Awake and Start call the initialize and start hooks. Engine Update calls
 * DoUpdate only while isAutoUpdate is set; otherwise a parent's DoUpdate reaches it through the
 * child manager. The isRunning, isPause and isDestroyed flags decide which later calls do
 * anything.
 */
using UnityEngine;

/// <summary>
/// The MonoBehaviour side of IManagedBehaviour: mirrors Manager, holding its child behaviours in a
/// Manager and calling its own hooks around each lifecycle call.
/// </summary>
public abstract class ManagedBehaviour<T> : MonoBehaviour, IManagedBehaviour where T : IManagedBehaviour
{
    private readonly Manager<T> childManager = new Manager<T>();

    /// <summary>
    /// 子オブジェクトのマネージャー
    /// </summary>
    protected Manager<T> manager
    {
        get { return childManager; }
    }

    /// <summary>
    /// trueの間、エンジンのUpdateで自身を更新する
    /// </summary>
    protected bool isAutoUpdate { get; set; }

    public bool isRunning { get; private set; }

    public bool isPause { get; private set; }

    private bool isDestroyed;

    void Awake()
    {
        BehaviourInitialize();
    }

    void Start()
    {
        BehaviourStart();
    }

    void Update()
    {
        if ( isAutoUpdate )
            DoUpdate();
    }

    public void Run()
    {
        // A second Run does nothing, so the run hooks fire once per run; a Run after Stop starts
        // again and clears any pause.
        if ( isRunning )
            return;
        isRunning = true;
        isPause = false;

        BeforeRun();
        manager.Run();
        AfterRun();
    }

    public void Pause()
    {
        // Pause and Resume have no guard, so each call reaches the hooks and children again.
        isPause = true;
        BehaviourPause();
        manager.Pause();
    }

    public void Resume()
    {
        isPause = false;
        BehaviourResume();
        manager.Resume();
    }

    public void DoUpdate()
    {
        if ( !isRunning || isPause || isDestroyed )
            return;

        // Children update between this object's BeforeUpdate and AfterUpdate, and ViewUpdate comes
        // last.
        BeforeUpdate();
        manager.DoUpdate();
        AfterUpdate();
        ViewUpdate();
    }

    public void Stop()
    {
        if ( !isRunning )
            return;
        isRunning = false;
        isPause = false;

        BeforeStop();
        manager.Stop();
        AfterStop();
    }

    public void DoDestroy()
    {
        if ( isDestroyed )
            return;
        isDestroyed = true;

        BeforeDestroy();
        manager.DoDestroy();
        // Unity's Destroy takes effect only after the current update, so AfterDestroy still runs
        // while the game object exists.
        Destroy( gameObject );
        AfterDestroy();
    }

    public virtual bool TrueDestroy()
    {
        return isDestroyed;
    }

    /// <summary>
    /// 子を管理に加え、その位置を自身の下に置く
    /// worldPositionStaysがfalseなら、子のローカル位置を親の下でそのまま使う
    /// </summary>
    protected void AddChildBehaviour( T child, bool worldPositionStays = false )
    {
        manager.Add( child );
        child.gameObject.transform.SetParent( transform, worldPositionStays );
    }

    protected void AddChildComponent( Component child )
    {
        // This only reparents: the component is not put in manager, so it gets no lifecycle calls
        // from this object.
        child.transform.parent = transform;
    }

    protected void Clear()
    {
        manager.Clear();
    }

    protected virtual void BehaviourInitialize() { }
    protected virtual void BehaviourStart() { }
    protected virtual void BeforeRun() { }
    protected virtual void AfterRun() { }
    protected virtual void BehaviourResume() { }
    protected virtual void BeforeUpdate() { }
    protected virtual void AfterUpdate() { }
    protected virtual void ViewUpdate() { }
    protected virtual void BehaviourPause() { }
    protected virtual void BeforeStop() { }
    protected virtual void AfterStop() { }
    protected virtual void BeforeDestroy() { }
    protected virtual void AfterDestroy() { }
}

/// <summary>
/// Children of this form may be any IManagedBehaviour.
/// </summary>
public abstract class ManagedBehaviour : ManagedBehaviour<IManagedBehaviour> { }
