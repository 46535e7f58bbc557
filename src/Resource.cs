/*
 * Gathers the game's asset keys into nested static classes, grouped first by asset kind and then
 * by category. Each field wraps a fixed path string in a typed resource object, so code refers to
 * assets through these fields rather than repeating strings. The string is the only link to its
 * asset, so moving or renaming an asset means changing it here. The runtime builds static readonly
 * fields no later than the first use of their class.
 */
using UnityEngine;

// Many Resources
public static class Resource
{
    /// <summary>
    /// シーン用のプレハブを取得するためのクラス
    /// </summary>
    public static class Prefab
    {
        //文字一覧
        public static readonly PrefabResource Text10 =
            new PrefabResource("Text10");

        /// <summary>
        /// Text prefab keys are bare names with no category prefix, like Sprite below.
        /// </summary>
        public static readonly PrefabResource Text12 =
            new PrefabResource("Text12");

        public static readonly PrefabResource Sprite =
            new PrefabResource("Sprite");

        /// <summary>
        /// Enemy projectile prefabs; each path starts with the EnemyBullet prefix.
        /// </summary>
        public static class EnemyBullet
        {
            public static readonly PrefabResource Arrow =
                new PrefabResource("EnemyBullet/Arrow");

            public static readonly PrefabResource Body =
                new PrefabResource("EnemyBullet/Body");

            public static readonly PrefabResource Hiyoko =
                new PrefabResource("EnemyBullet/Hiyoko");
        }

        /// <summary>
        /// Player projectiles; NinjinGunBullet is the only entry.
        /// </summary>
        public static class PlayerBullet
        {
            public static readonly PrefabResource NinjinGunBullet =
                new PrefabResource("PlayerBullet/NinjinGunBullet");
        }

        public static class Effect
        {
            /// <summary>
            /// TitleGraphics builds this prefab as a TitleClowd, so the prefab must carry that
            /// component.
            /// </summary>
            public static readonly PrefabResource Clowd =
                new PrefabResource("Effect/Clowd");

            public static readonly PrefabResource FadePlane =
                new PrefabResource("Effect/FadePlane");
        }

        
        public static class Enemy
        {
            /// <summary>
            /// Names are used exactly as spelled, including case: Tonmato is capitalized, while
            /// konoe_bow and sonntyou are not.
            /// </summary>
            public static readonly PrefabResource konoe_bow =
                new PrefabResource("Enemy/konoe_bow");

            public static readonly PrefabResource sonntyou =
                new PrefabResource("Enemy/sonntyou");

            public static readonly PrefabResource Tonmato =
                new PrefabResource("Enemy/Tonmato");

            public static readonly PrefabResource _Template =
                new PrefabResource("Enemy/_Template");
        }

        /// <summary>
        /// Event prefabs placed in the field; CheckPoint and Kanban carry their own notes.
        /// </summary>
        public static class Event
        {
            public static readonly PrefabResource CheckPoint =
                new PrefabResource("Event/CheckPoint");//*チェックポイントのプレハブ

            public static readonly PrefabResource HealPoint =
                new PrefabResource("Event/HealPoint");

            public static readonly PrefabResource Kanban =
                new PrefabResource("Event/Kanban");//*看板のプレハブ

            public static readonly PrefabResource NiseMimika =
                new PrefabResource("Event/NiseMimika");

            public static readonly PrefabResource Smoke =
                new PrefabResource("Event/Smoke");
        }

        //メッセージウィンドウのプレハブファイル名

        public static class GUI
        {
            /// <summary>
            /// Interface prefabs, each under the GUI prefix.
            /// </summary>
            public static readonly PrefabResource DamageNumber =
                new PrefabResource("GUI/DamageNumber");

            public static readonly PrefabResource MessageWindow =
                new PrefabResource("GUI/MessageWindow");

            public static readonly PrefabResource PlayerInterface =
                new PrefabResource("GUI/PlayerInterface");

            public static readonly PrefabResource ScreenController =
                new PrefabResource("GUI/ScreenController");

            public static readonly PrefabResource ScreenCurtain =
                new PrefabResource("GUI/ScreenCurtain");

            public static readonly PrefabResource GUIMinNumber =
                new PrefabResource("GUI/GUIMinNumber");
        }

        public static class PickupItem
        {
            /// <summary>
            /// LifeUpItem is the only pickup item key.
            /// </summary>
            public static readonly PrefabResource LifeUpItem =
                new PrefabResource("PickupItem/LifeUpItem");
        }

        public static class Player
        {
            /// <summary>
            /// The player prefab sits under a category of the same name, giving the path
            /// Player/Player.
            /// </summary>
            public static readonly PrefabResource Prefab =
                new PrefabResource("Player/Player");//*プレイヤーのプレハブ   
        }

        /// <summary>
        /// One prefab key per scene, named like the scene classes DeadScene, FieldScene, PauseScene
        /// and TitleScene.
        /// </summary>
        public static class Scene
        {
            //*死亡画面プレハブファイル名
            public static readonly PrefabResource DeadScene =
                new PrefabResource("Scene/DeadScene");
            //*フィールドプレハブファイル名
            public static readonly PrefabResource FieldScene =
                new PrefabResource("Scene/FieldScene");
            //*ポーズ画面プレハブファイル名
            public static readonly PrefabResource PauseScene =
                new PrefabResource("Scene/PauseScene");
            //*タイトルプレハブファイル名
            public static readonly PrefabResource TitleScene =
                new PrefabResource("Scene/TitleScene");
        }
    }

    /// <summary>
    /// Map data stored as JSON and wrapped in JsonResource.
    /// </summary>
    public static class JSON
    {
        public static class Map
        {
            /// <summary>
            /// Each map key is a file name under the Map prefix.
            /// </summary>
            public static readonly JsonResource BackUp = new JsonResource("Map/BackUp");
            public static readonly JsonResource CollisionTestMap = new JsonResource("Map/CollisionTestMap");
            /// <summary>
            /// TitleScene assigns this key to MapCommon.nextMap once its start fade finishes.
            /// </summary>
            public static readonly JsonResource LoadTestMap = new JsonResource("Map/LoadTestMap");
            public static readonly JsonResource minimap = new JsonResource("Map/minimap");
            public static readonly JsonResource stage01 = new JsonResource("Map/stage01");
            /// <summary>
            /// TitleScene loads this map during its initialization and stores the result in
            /// MapCommon.nextMapData for the field.
            /// </summary>
            public static readonly JsonResource Taikenban = new JsonResource("Map/Taikenban");
        }
    }

    /// <summary>
    /// Material keys have no category prefix.
    /// </summary>
    public static class Material
    {
        public static readonly MaterialResource ScreenMaterial =
            new MaterialResource("ScreenMaterial");
        public static readonly MaterialResource SpriteShader =
            new MaterialResource("SpriteShader");
    }

    public static class Sprite
    {
        //キャラクター用画像

        public static readonly SpriteResource Chibi = new SpriteResource("Chibi");
        /// <summary>
        /// Two character images sit at the top level; the Event, Face and Map groups follow.
        /// </summary>
        public static readonly SpriteResource GohYah = new SpriteResource("GohYah");
        

        //イベント画像
        public static class Event
        {
            public static readonly SpriteResource hanhan_wait1 = new SpriteResource("Event/hanhan_wait1");

            public static readonly SpriteResource mimika_wait_1 = new SpriteResource("Event/mimika_wait_1");
        }

        /// <summary>
        /// Portrait images: one base face for each of two characters and a NoSignal face.
        /// </summary>
        public static class Face
        {
            //全キャラの画像
            public static readonly SpriteResource face_hanghang_base = new SpriteResource("Face/face_hanghang_base");
            public static readonly SpriteResource face_mimika_base = new SpriteResource("Face/face_mimika_base");
            public static readonly SpriteResource face_NoSignal = new SpriteResource("Face/face_NoSignal");
        }

        public static class Map
        {
            /// <summary>
            /// Tile sheets under the Map prefix.
            /// </summary>
            public static readonly SpriteResource CollisionTile = new SpriteResource("Map/CollisionTile");
            public static readonly SpriteResource CommonTile = new SpriteResource("Map/CommonTile");
            public static readonly SpriteResource EnemyTile = new SpriteResource("Map/EnemyTile");
            public static readonly SpriteResource sougen = new SpriteResource("Map/sougen");
        }
    }
}
