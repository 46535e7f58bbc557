/*
 * Checks an Actor built by ActorGenerator: the state table driven by DoUpdate with its frame
 * counts and animator triggers, position read in world, local and main-camera terms, whole-unit
 * drawing of the View child, facing set through the x scale, and the Weapons prefab's gun views
 * and muzzle. xUnit runs the constructor again for each test, so every test gets a new actor.
 */
using UnityEngine;
using Xunit;

public class ActorTests : EngineTest
{
    private readonly Actor actor;

    public ActorTests()
    {
        actor = ActorGenerator.Create<Actor>("Actor", "Actor");
    }

    [Fact]
    public void GeneratorBuildsTheActorOfTypeSlashNameSlashName()
    {
        // The (Clone) suffix shows that the actor is an instantiated copy, and asking for
        // PlayerActor under the same names gives null rather than an Actor.
        Assert.Equal("Actor(Clone)", actor.name);
        Assert.NotNull(actor.animator);
        Assert.Null(ActorGenerator.Create<PlayerActor>("Actor", "Actor"));
    }

    [Fact]
    public void StatRunsTheCurrentStateCountsFramesAndSwapsTriggers()
    {
        int ran = 0;
        actor.stat.Add(Direction.None, () => ran++);
        actor.stat.Add(Direction.Horizontal, () => ran += 10);
        actor.stat.Change(Direction.None);
        actor.Run();
        actor.DoUpdate();
        actor.DoUpdate();
        // Both updates run the None handler, so ran is 2, but statFrameCount is 1 because it
        // starts at 0 on the first update in a state.
        Assert.Equal(2, ran);
        Assert.Equal(1, actor.stat.statFrameCount);
        Assert.Equal(1, actor.stat.animationFrameCount);
        Assert.True(actor.animator.IsSet("None"));

        // After the change, the next update runs only the Horizontal handler (2 + 10 = 12), resets
        // statFrameCount to 0 and swaps the animator trigger from None to Horizontal.
        actor.stat.Change(Direction.Horizontal);
        actor.DoUpdate();
        Assert.Equal(12, ran);
        Assert.Equal(0, actor.stat.statFrameCount);
        Assert.True(actor.animator.IsSet("Horizontal"));
        Assert.False(actor.animator.IsSet("None"));
    }

    [Fact]
    public void PositionIsGlobalLocalAndAgainstTheMainCamera()
    {
        GameObject camera = new GameObject("Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(10, 5, -10);
        actor.transform.parent = camera.transform;
        // With the actor under the camera at (10, 5), local (1, 2) is global (11, 7), while screen
        // is measured from the main camera and gives (1, 2) again, so setting screen here sets
        // local to the same value.
        actor.position.local = new Vector2(1, 2);
        Assert.Equal(new Vector2(11, 7), actor.position.global);
        Assert.Equal(new Vector2(1, 2), actor.position.screen);
        actor.position.screen = new Vector2(-1, 0);
        Assert.Equal(new Vector2(-1, 0), actor.position.local);
    }

    [Fact]
    public void ViewIsDrawnOnWholePixels()
    {
        // A position of 3.7 and 2.4 is drawn at 3 and 2, so the View goes down to whole units
        // instead of rounding to the nearest (3.7 would give 4).
        actor.transform.position = new Vector3(3.7f, 2.4f, 0);
        actor.Run();
        actor.DoUpdate();
        Assert.Equal(new Vector3(3, 2, 0), actor.transform.Find("View").position);
    }

    [Fact]
    public void SetDirectionFlipsTheXScale()
    {
        // Only the sign of the argument is kept: -3 gives direction -1 and an x scale of -1, and 0
        // puts the scale back to 1.
        actor.SetDirection(-3);
        Assert.Equal(-1, actor.direction);
        Assert.Equal(new Vector3(-1, 1, 1), actor.transform.localScale);
        actor.SetDirection(0);
        Assert.Equal(new Vector3(1, 1, 1), actor.transform.localScale);
    }

    [Fact]
    public void WeaponsShowTheViewAndMuzzleOfTheWayTheGunFaces()
    {
        // In the prefab, the horizontal view starts active and the vertical one hidden, and
        // equippedMuzzle follows whichever view is shown.
        Weapons weapons = Resources.Load<GameObject>("Weapons").Instantiate<Weapons>();
        Transform gun = weapons.transform.Find("NinjinGun");
        Transform horizontal = gun.Find("Horizontal"), vertical = gun.Find("Vertical");
        Assert.True(horizontal.gameObject.activeInHierarchy);
        Assert.False(vertical.gameObject.activeSelf);
        Assert.Same(horizontal.Find("Muzzle"), weapons.equippedMuzzle);

        weapons.EnableVertical();
        Assert.False(horizontal.gameObject.activeSelf);
        Assert.True(vertical.gameObject.activeInHierarchy);
        Assert.Same(vertical.Find("Muzzle"), weapons.equippedMuzzle);

        // Taking the weapon off hides the gun and leaves nothing equipped.
        weapons.Equip(WeaponType.None);
        Assert.False(gun.gameObject.activeSelf);
        Assert.Null(weapons.equippedMuzzle);
    }
}
