using System.Linq;
using UnityEngine;
using Xunit;

public class FieldTests : EngineTest
{
    // Held for one frame, then up for one, so that the next tap is a new press.
    static void Tap(KeyCode key)
    {
        Engine.Press(key);
        Engine.Step(2);
    }

    // From the title's start text into the field, as a player does.
    static void EnterField()
    {
        Engine.Step(40);
        Tap(KeyCode.Z);
        Engine.Step(70);
        Assert.True(SceneManager.field.isRunning);
    }

    static void StartGame()
    {
        new GameObject("Game").AddComponent<Game>();
        EnterField();
    }

    static bool Playing(string clip)
    {
        return Engine.View().Split('|', '\n').Any(s => s.Trim().StartsWith("audio " + clip + " ") && s.Contains(" playing"));
    }

    static Enemy[] Enemies()
    {
        return Common.dinamicObjects.GetComponentsInChildren<Enemy>();
    }

    [Fact]
    public void FieldBuildsTheMapAndRunsThePlayerAndTheNestsEnemy()
    {
        new GameObject("Game").AddComponent<Game>();
        // A checkpoint left from before is reset to the map's start on entry.
        MapCommon.playerCheckPoint = new PlayerPosition(new Vector2(200, 100), -1);
        EnterField();

        Assert.False(SceneManager.title.isRunning);
        Assert.True(Common.dinamicObjects.isRunning);
        Assert.True(Playing("test_stage"));
        Assert.Contains("mesh SpriteShader(Clone) (Instance) tex CollisionTile", Engine.View());
        Assert.Contains("Edge (0, 0, 0) Wall | edge", Engine.View());

        PlayerActor player = PlayerActorManger.player;
        Assert.Equal(32, player.position.global.x);
        Assert.Equal(1, player.direction);
        Assert.True(player.isRunning);

        EnemyNest nest = Common.dinamicObjects.GetComponentInChildren<EnemyNest>();
        Enemy enemy = Assert.Single(Enemies());
        Assert.Equal(nest.position.global.x, enemy.position.global.x);
        Assert.Equal(-1, enemy.direction);
        Assert.True(enemy.isRunning);

        // What the managers hold is updated with the field: placed above the ground, both fall
        // onto it.
        Assert.True(player.position.global.y > 32);
        Engine.Step(30);
        Assert.Equal(new Vector2(32, 32), player.position.global);
        Assert.Equal(new Vector2(320, 32), enemy.position.global);
    }

    [Fact]
    public void PauseMenuFreezesTheFieldAndDoesItsChoices()
    {
        StartGame();
        Enemy enemy = Enemies()[0];

        // A held pause key opens the menu on its first frame only, and does not close it again.
        Engine.Hold(KeyCode.Escape);
        Engine.Step(5);
        Engine.Release(KeyCode.Escape);
        Engine.Step();
        Assert.True(SceneManager.pause.isRunning);
        Assert.True(Common.dinamicObjects.isPause);
        Assert.True(enemy.isPause);
        Assert.Contains("sprite PauseMenu", Engine.View());

        // Pressed again, it closes the menu and the field goes on.
        Tap(KeyCode.Escape);
        Assert.False(SceneManager.pause.isRunning);
        Assert.False(enemy.isPause);
        Assert.True(SceneManager.field.isRunning);

        // Choice 0 only closes.
        Tap(KeyCode.Escape);
        Tap(KeyCode.Z);
        Assert.False(SceneManager.pause.isRunning);
        Assert.False(Screen.fullScreen);

        // A held down moves one choice: choice 1 goes full screen.
        Tap(KeyCode.Escape);
        Engine.Hold(KeyCode.DownArrow);
        Engine.Step(3);
        Engine.Release(KeyCode.DownArrow);
        Engine.Step();
        Tap(KeyCode.Z);
        Assert.True(Screen.fullScreen);
        Assert.Equal(1920, Screen.width);
        Assert.False(Common.dinamicObjects.isPause);

        // Up from the first choice wraps to the last: quit.
        Tap(KeyCode.Escape);
        Tap(KeyCode.UpArrow);
        Tap(KeyCode.Z);
        Assert.True(Engine.quit);

        // Choice 2 goes back to the title, and the stage music stops.
        Tap(KeyCode.Escape);
        Tap(KeyCode.DownArrow);
        Tap(KeyCode.DownArrow);
        Tap(KeyCode.Z);
        Assert.False(SceneManager.field.isRunning);
        Assert.True(SceneManager.title.isRunning);
        Assert.False(Playing("test_stage"));
        Assert.DoesNotContain("Tonmato", Engine.View());

        // A new entry builds the map afresh, with one nest and one enemy again.
        EnterField();
        Assert.Single(Common.dinamicObjects.GetComponentsInChildren<EnemyNest>());
        Assert.Single(Enemies());
    }

    static void Die()
    {
        PlayerInterface.life.value = 0;
        PlayerActorManger.player.isDeadEnd = true;
        Engine.Step();
        Assert.True(SceneManager.dead.isRunning);
        Assert.False(PlayerActorManger.player.isDeadEnd);
        Assert.True(Common.dinamicObjects.isPause);
        Engine.Step();
        Assert.True(Playing("gameover"));
    }

    [Fact]
    public void DeathScreenContinuesAtTheCheckPointOrGoesToTheTitle()
    {
        StartGame();
        Enemy enemy = Enemies()[0];
        PickupItem item = PrefabBuilder.Build<PickupItem>("PickupItem/LifeUpItem");
        MapCommon.playerCheckPoint = new PlayerPosition(new Vector2(160, 32), -1);

        // No death while life is left, even when the death animation has ended.
        PlayerInterface.life.value = 1;
        PlayerActorManger.player.isDeadEnd = true;
        Engine.Step();
        Assert.False(SceneManager.dead.isRunning);

        // Continue: enemies and items are cleared, the nest spawns again, the player stands at the
        // checkpoint facing its way, life is full and the field goes on.
        Die();
        Tap(KeyCode.Z);
        Assert.False(SceneManager.dead.isRunning);
        Assert.False(Playing("gameover"));
        Assert.True(enemy == null);
        Assert.True(item == null);
        Enemy spawned = Assert.Single(Enemies());
        Assert.Equal(320, spawned.position.global.x);
        Assert.True(spawned.isRunning);
        Assert.Equal(new Vector2(160, 32), PlayerActorManger.player.position.global);
        Assert.Equal(-1, PlayerActorManger.player.direction);
        Assert.Equal(PlayerInterface.life.max, PlayerInterface.life.value);
        Assert.False(Common.dinamicObjects.isPause);
        Assert.True(SceneManager.field.isRunning);

        // Title, the second choice.
        Die();
        Tap(KeyCode.DownArrow);
        Tap(KeyCode.Z);
        Assert.False(SceneManager.field.isRunning);
        Assert.True(SceneManager.title.isRunning);
        Assert.False(Playing("test_stage"));
        Assert.Equal(PlayerInterface.life.max, PlayerInterface.life.value);
    }
}
