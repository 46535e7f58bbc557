using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Holds IManaged objects and forwards each lifecycle call to them; the manager is itself IManaged,
/// so managers can nest.
/// </summary>
public class Manager<T> : IManaged, IEnumerable<T> where T : IManaged
{
    List<T> managedObjects = new List<T>();

    IEnumerator IEnumerable.GetEnumerator()
    {
        return managedObjects.GetEnumerator();
    }

    /// <summary>
    /// Manager에 추가된 object 개수.
    /// </summary>
    public int objectCount
    {
        get { return managedObjects.Count; }
    }

    /// <summary>
    /// 매니저가 현재 실행중인지.
    /// </summary>
    public bool isRunning { get; private set; }

    /// <summary>
    /// 매니저가 일시정지 상태인지. 실행중인 경우에만 사용 가능.
    /// </summary>
    public bool isPause { get; private set; }

    /// <summary>
    /// 매니저가 소멸중인지.
    /// </summary>
    public bool isDestroyed { get; private set; }
    
    /// <summary>
    /// 매니저를 구동시킴.
    /// </summary>
    public void Run()
    {
        // Run is a no-op when already running, so children never get a second Run.
        if ( isRunning )
            return;
        isRunning = true;

        // Clears any pause left from before, so a new run always starts unpaused.
        Resume();

        ObjectsAction( (obj) => obj.Run() );
    }

    /* destroyable */
    /// <summary>
    /// 매니저를 소멸시킴.
    /// </summary>
    public void DoDestroy()
    {
        // Marks destroyed only once; the entries stay in the list until Stop, Clear or the caller
        // checks TrueDestroy.
        if ( isDestroyed )
            return;
        isDestroyed = true;

        ObjectsAction( (obj) => obj.DoDestroy() );
    }
    /// <summary>
    /// 실제로 소멸하였는지 확인.
    /// true의 대한 처리는 상위 객체에서 하도록 처리.
    /// </summary>
    public bool TrueDestroy() { return isDestroyed; }

    /// <summary>
    /// 객체를 인덱스를 이용하여 가져옴.
    /// </summary>
    public T GetObject(int index)
    {
        return managedObjects[index];
    }
    /// <summary>
    /// 매니저에 객체 등록.
    /// </summary>
    public void Add(T obj)
    {
        managedObjects.Add(obj);
        OnAdded(obj);
    }
    protected virtual void OnAdded(T obj) {} //객체 추가 완료시 이벤트
    /// <summary>
    /// 등록된모든 객체 소멸.
    /// </summary>
    public void Clear()
    {
        ObjectsAction( (obj) => obj.DoDestroy() );

        // Entries whose TrueDestroy is false are removed by the Clear below as well, so the list
        // always ends empty.
        managedObjects.RemoveAll( (obj) => obj.TrueDestroy() );

        managedObjects.Clear();
    }

    /// <summary>
    /// 매니저에서 관리하는 모든 객체에 delegate를 실행.
    /// </summary>
    protected void ObjectsAction(Action<T> action)
    {
        // Null entries are skipped rather than removed, so they still count in objectCount.
        foreach(T obj in managedObjects){
            // Removing from the list inside the action would break this foreach.
            if( obj != null )
                action(obj);
        }
    }


    /// <summary>
    /// 일시정지.
    /// </summary>
    public void Pause()
    {
        // Pause does not check isRunning; children get Pause even when the manager is stopped.
        isPause = true;

        ObjectsAction( (obj) => obj.Pause() );
    }
    /// <summary>
    /// 재개.
    /// </summary>
    public void Resume()
    {
        isPause = false;

        ObjectsAction( (obj) => obj.Resume() );
    }
    /// <summary>
    /// 중지.
    /// </summary>
    public void Stop()
    {
        if(!isRunning)
            return;
        isRunning = false;
        isPause = false;

        ObjectsAction( (obj) => obj.Stop() );

        // Only objects that report TrueDestroy are dropped; stopped objects stay in the list for
        // the next Run.
        managedObjects.RemoveAll( (obj) => obj.TrueDestroy() );
    }
    /// <summary>
    /// 갱신.
    /// </summary>
    public void DoUpdate()
    {
        if(!isRunning)
            return;
        if(isPause)
            return;
        if(isDestroyed)
            return;

        // Destroyed objects are pruned before updating, so they get no DoUpdate this frame.
        managedObjects.RemoveAll( (obj) => obj.TrueDestroy() );

        ObjectsAction( (obj) => obj.DoUpdate() );
    }

    /// <summary>
    /// Enumerable.
    /// </summary>
    public IEnumerator<T> GetEnumerator()
    {
        return managedObjects.GetEnumerator();
    }
}

public class Manager : Manager<IManaged> { }
