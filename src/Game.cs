/*
 * Starts the program. On initialization it sets the frame rate, sprite scale and tile size,
 * creates the core managers as children and sets the camera resolution. On start it runs itself
 * and then the title scene.
 */
using UnityEngine;


public class Game : ManagedBehaviour
{

    protected override void
    BehaviourInitialize()
    {
        //基底クラスの更新処理を呼び出すかどうかを決める
        isAutoUpdate = true;

        InitializeSystem();
        InitializeManagers();
        // 384 by 216 is a 16:9 frame; with 16-pixel tiles it spans 24 tiles across and 13.5 down.
        InitializeWindow();
    }

    //システムの初期化
    private void InitializeSystem()
    {
        //ゲームのFPSを60FPSに設定
        Application.targetFrameRate = 60;
        //1ドットを何スプライトにするか
        GameCommon.SpriteScale = 1;
        //マップのタイルサイズを設定
        MapCommon.tileSize = new IntVector2(16, 16);
    }

    //マネージャーの初期化
    private void InitializeManagers()
    {
		AddChildComponent(BehaviourGenerator.Create<Debuglog>());
        AddChildBehaviour(BehaviourGenerator.Create<CameraManager>());
        AddChildBehaviour(BehaviourGenerator.Create<ScreenEffectManager>());
        AddChildBehaviour(BehaviourGenerator.Create<AudioManager>());
        AddChildBehaviour(BehaviourGenerator.Create<InputManager>());
        AddChildBehaviour(BehaviourGenerator.Create<GUIManager>());
        AddChildBehaviour(BehaviourGenerator.Create<SceneManager>());
    }

    //ウィンドウサイズの初期化
    private void InitializeWindow()
    {
        //デバッグ時のウィンドウサイズを解像度と一致させる
        Common.camera.SetResolution(384, 216);
    }

    protected override void
    BehaviourStart()
    {
        // The game itself is run before the title scene, its first scene.
        Run();

        //初期シーンを動作させる
        SceneManager.title.Run();
    }
}
