/*
 * Drives the playing field. Creating it adds the dynamic object manager. Running it loads the
 * stored map, starts the stage music, resets checkpoints and enemy nests, fades in and starts the
 * dynamic objects. Each update first yields to a running pause or death scene, then checks for the
 * pause input and for a finished player death. Both overlays pause the dynamic objects and get a
 * callback that resumes them or returns to the title.
 */
using UnityEngine;

public class FieldScene : Scene
{

    protected override void
    SceneInitialize()
    {
        //フィールドシーン用の初期化処理などを実装
        AddChildBehaviour(BehaviourGenerator.Create<DynamicObjectManager>());
    }

    /// <summary>
    /// フィールドに出る直前に読み込まれたマップの情報を用いて
    /// 各環境の更新を行う
    /// </summary>
    protected override void
    SceneRun()
    {
        // Loads the map data that the title scene stored in nextMapData while it initialized, so
        // that scene must have set it first.
        Common.map.Change(MapCommon.nextMapData);

        BGM.Play(Music.test_stage);

        CheckPointManager.Reset();
        EnemyNestManager.Reset();

        Common.screenEffect.fadePlane.FadeIn(30);

        Common.dinamicObjects.Run();

       
    }

    protected override void
    SceneUpdate()
    {
        // While either overlay runs, no new pause or death check is made, so the two never stack.
        if (SceneManager.pause.isRunning)
        {
            //*ポーズ時の処理
            return;
        }
        if(SceneManager.dead.isRunning)
        {
            //*死亡時の処理
            return;
        }

        //Getキー
        UpdatePause();
        UpdateDead();
    }

    private void
    UpdatePause()
    {
        if (InputController.pauseFrameCount != 1)
        {
            return;
        }

        // Objects are paused before the pause scene runs; the PauseEnd callback resumes them.
        Common.dinamicObjects.Pause();
        SceneManager.pause.Run(PauseEnd);
    }

    private void
    PauseEnd()
    {
        // Objects are resumed even when the next step is the return to the title.
        Common.dinamicObjects.Resume();

        if (SceneManager.pause.isReturnTitle)
        {
            Music.test_stage.Stop();
            ChangeScene(SceneManager.title);
        }
    }

    //*死亡処理
    private void
    UpdateDead()
    {
        //プレイヤーのHPが0になっている
        //かつ、プレイヤーの死亡アニメーションが終了したなら
        if (PlayerInterface.life.value <= 0
            && PlayerActorManger.player.isDeadEnd)
        {
            //死亡アニメーションが何回も再生されないように初期化しておく
            PlayerActorManger.player.isDeadEnd = false;

            Common.dinamicObjects.Pause();
            SceneManager.dead.Run(DeadEnd);
        }
    }

    private void
    DeadEnd()
    {
        // Selections other than Continue and Title skip both branches and only restore life below.
        switch (SceneManager.dead.select)
        {
            case DeadScene.Select.Continue:

                //弾をクリア
                //敵をクリア
                //巣をリセット
                //アイテムをクリア
                //プレイヤーの位置をチェックポイントに移動
                EnemyBulletManager.ClearAll();
                EnemyManager.ClearAll();
                EnemyNestManager.Reset();
                PickupItemManager.ClearAll();
                PlayerActorManger.MoveToCheckPoint();

                // Only the Continue path resumes the dynamic objects; the Title path changes scene
                // instead.
                Common.dinamicObjects.Resume();
                break;
            case DeadScene.Select.Title:
                Music.test_stage.Stop();

                ChangeScene(SceneManager.title);
                break;
        }

        //*残り体力を全快させる処理
        PlayerInterface.life.value = PlayerInterface.life.max;
    }
}
