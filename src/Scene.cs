/*
 * Abstract scene on ManagedBehaviour that seals the base lifecycle hooks and forwards the ones it
 * uses to Scene* virtuals. A scene starts inactive with auto-update on. It is activated when run
 * and deactivated after stopping. ChangeScene stops this scene, optionally passes parameters to
 * the new one, then runs it.
 */
using UnityEngine;

public abstract class Scene : ManagedBehaviour
{
    /* 유니티 메소드 재정의 막기 */
    protected sealed override void BehaviourInitialize()
    {
        // Keeps the scene hidden until BeforeRun reactivates it.
        gameObject.SetActive(false);
        isAutoUpdate = true;
        SceneInitialize();
    }
    protected virtual void SceneInitialize() {}

    protected sealed override void BehaviourStart()
    {
        SceneStart();
    }
    protected virtual void SceneStart() {}

    protected sealed override void BeforeRun()
    {
        gameObject.SetActive(true);
        SceneRun();
    }
    protected virtual void SceneRun() {}

    protected sealed override void AfterRun()
    {

    }

    protected sealed override void BehaviourResume()
    {
        SceneResume();
    }
    protected virtual void SceneResume() {}

    protected sealed override void BeforeUpdate()
    {
        SceneUpdate();
    }
    protected sealed override void AfterUpdate()
    {

    }
    protected virtual void SceneUpdate() {}

    protected sealed override void ViewUpdate()
    {
    }

    protected sealed override void BehaviourPause()
    {
        ScenePause();
    }
    protected virtual void ScenePause() {}

    protected sealed override void BeforeStop()
    {
    }
    protected sealed override void AfterStop()
    {
        SceneStop();
        gameObject.SetActive(false);
    }
    protected virtual void SceneStop() {}

    protected sealed override void BeforeDestroy()
    {

    }
    protected sealed override void AfterDestroy()
    {
    }


    public sealed override bool TrueDestroy()
    {
        return base.TrueDestroy();
    }

    public void ChangeScene(Scene newScene, params object[] parameters)
    {
        Stop();
        if(parameters.Length > 0)
        {
            //reflection을 이용한 외부 초기화 함수 호출
            var mInfo = newScene.GetType().GetMethod("OuterInitialize");
            // Finds a public method named OuterInitialize on the new scene's runtime type and
            // calls it with the parameters, whose count and types must match that method.
            mInfo.Invoke(newScene, parameters);
        }
        newScene.Run();
    }
}
