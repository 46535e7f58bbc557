/*
 * Tests collision between circles, points, lines and rectangles, rectangle placement, tile stops
 * for a moving box, and an actor landing on a map loaded from JSON. Shapes made by P, C, L and R
 * hang under one origin at (100, 50), so Hit takes expected points relative to it and shifts them
 * by that origin. To dispatches on the second shape's runtime type, and Hit and Miss check both
 * directions.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CollisionTests : EngineTest
{
    readonly Transform origin;

    public CollisionTests()
    {
        origin = new GameObject("Origin").transform;
        origin.position = new Vector3(100, 50, 0);
    }

    Point P(float x, float y) { return new Point { position = new Vector2(x, y), parent = origin }; }
    Circle C(float x, float y, float r) { return new Circle { position = new Vector2(x, y), r = r, parent = origin }; }
    Line L(float x1, float y1, float x2, float y2) { return new Line { startPosition = new Vector2(x1, y1), endPosition = new Vector2(x2, y2), parent = origin }; }
    Rectangle R(float x, float y, float w, float h) { return new Rectangle(w, h, x, y, Rectangle.Pivot.Center, origin); }

    static CalculationalCollisionResult To(ICalculationalCollider a, ICalculationalCollider b)
    {
        // Any collider that is not a Circle, Point or Line reaches the Rectangle cast, which
        // throws for every other type.
        switch (b)
        {
            case Circle circle: return a.CollisionToCircle(circle);
            case Point point: return a.CollisionToPoint(point);
            case Line line: return a.CollisionToLine(line);
            default: return a.CollisionToRectangle((Rectangle)b);
        }
    }

    /// <summary>
    /// a meets b at (x, y) from the origin, and b meets a too.
    /// </summary>
    static void Hit(ICalculationalCollider a, ICalculationalCollider b, float x, float y)
    {
        CalculationalCollisionResult result = To(a, b);
        // Only the a-to-b hit point is compared; the reverse call only has to report a hit.
        Assert.True(result);
        Assert.Equal(new Vector2(100 + x, 50 + y), result.hitPoint);
        Assert.True(To(b, a).isHit);
    }

    static void Miss(ICalculationalCollider a, ICalculationalCollider b)
    {
        Assert.False(To(a, b));
        Assert.False(To(b, a));
    }

    [Fact]
    public void CollisionTesterShowsShapeHitAndStopsTheBoxOnTheTile()
    {
        var a = new GameObject("A");
        // A is inactive while its collider is added and given its rectangle, so the rectangle is
        // already listed when A is activated.
        a.SetActive(false);
        var colA = a.AddComponent<CalculationalCollider>();
        colA.rectangleColliders.Add(new Rectangle(4, 4, 0, 0, Rectangle.Pivot.BottomCenter, null));
        a.transform.position = new Vector3(10, 0, 0);
        a.SetActive(true);
        var b = BehaviourGenerator.Create<CalculationalCollider>("B");
        b.transform.position = new Vector3(13, 1, 0);
        b.circleColliders.Add(C(0, 0, 2));
        // Reparented so the circle sits at B's (13, 1) rather than at the test origin.
        b.circleColliders[0].parent = b.transform;

        var tester = BehaviourGenerator.Create<CollisionTester>("Tester");
        tester.colA = colA;
        tester.colB = b;
        tester.tile = Tile(0, 0, new Vector2(-8, 16), new Vector2(8, 16));
        tester.mapCol = Box(0, 17);
        Engine.Hold(KeyCode.DownArrow);
        InputController.Update();
        Engine.Step(5);
        Engine.Release(KeyCode.DownArrow);
        InputController.Update();

        // The circle's point nearest the rectangle is where they meet; the box falls 0.3 a frame
        // onto the ground edge at 16.
        Assert.Equal(new[] { "True", "12:1", "True", "0:16" }, Engine.labels);
    }

    [Fact]
    public void PointsAndCirclesMeetWithinTheirReach()
    {
        // P(3, 4) is exactly 5 from the centre and hits, while P(3, 4.5) is about 5.41 away and
        // misses. Centres 10 apart touch at the midpoint (4, 3) when the radii sum to 10, but not
        // when they sum to 9.9.
        Hit(P(1, 2), P(1, 2), 1, 2);
        Miss(P(1, 2), P(1, 3));
        Hit(P(3, 4), C(0, 0, 5), 3, 4);
        Miss(P(3, 4.5f), C(0, 0, 5));
        Hit(C(0, 0, 5), C(8, 6, 5), 4, 3);
        Miss(C(0, 0, 5), C(8, 6, 4.9f));
    }

    [Fact]
    public void PointsAndCirclesMeetLinesAndRectanglesAtTheirNearestPoint()
    {
        // C(0, 3, 3) just touches y 0 at (0, 0), and C(8, 0, 2) lies 3 past the line's end. C(5,
        // 0, 3) reaches the edge at (2, 0), while C(5, 5, 3) is about 4.24 from the corner.
        Hit(P(1, 1), L(0, 0, 2, 2), 1, 1);
        Miss(P(1, 0), L(0, 0, 2, 2));
        Hit(C(0, 3, 3), L(-5, 0, 5, 0), 0, 0);
        Miss(C(8, 0, 2), L(-5, 0, 5, 0));
        Hit(P(2, 2), R(0, 0, 4, 4), 2, 2);
        Miss(P(2, 3), R(0, 0, 4, 4));
        Hit(C(5, 0, 3), R(0, 0, 4, 4), 2, 0);
        Miss(C(5, 5, 3), R(0, 0, 4, 4));
    }

    [Fact]
    public void LinesAndRectanglesMeetWhereTheyCrossOrOverlap()
    {
        // Collinear overlapping lines report where the overlap starts, (2, 0) and (1, 0).
        Hit(L(0, 0, 4, 4), L(0, 4, 4, 0), 2, 2);
        Hit(L(0, 0, 4, 0), L(2, 0, 6, 0), 2, 0);
        Hit(L(1, 0, 2, 0), L(0, 0, 4, 0), 1, 0);
        Miss(L(0, 0, 1, 1), L(0, 4, 4, 0));
        Miss(L(0, 0, 4, 0), L(0, 1, 4, 1));
        // A line across the rectangle reports (2, 0) on the right edge, and a line wholly inside
        // reports its own start (-1, 0). Rectangles spanning -2 to 2 and 1 to 5 meet at the
        // overlap's corner (1, 1).
        Hit(L(-6, 0, 6, 0), R(0, 0, 4, 4), 2, 0);
        Hit(L(-1, 0, 1, 0), R(0, 0, 4, 4), -1, 0);
        Miss(L(-6, 3, 6, 3), R(0, 0, 4, 4));
        Hit(R(0, 0, 4, 4), R(3, 3, 4, 4), 1, 1);
        Miss(R(0, 0, 4, 4), R(5, 0, 4, 4));
    }

    [Fact]
    public void RectangleIsPlacedByItsPivotAndParent()
    {
        var parent = new GameObject("Parent").transform;
        parent.position = new Vector3(32, 48, 0);
        // With BottomCenter the offset (2, 3) from the parent at (32, 48) marks the bottom middle
        // (34, 51), so the 16-by-8 rectangle spans x 26 to 42 and y 51 to 59; Center spans y 47 to
        // 55 instead.
        var bottom = new Rectangle(16, 8, 2, 3, Rectangle.Pivot.BottomCenter, parent);
        var centre = new Rectangle(16, 8, 2, 3, Rectangle.Pivot.Center, parent);

        Assert.Equal(new[] { new Vector2(26, 59), new Vector2(42, 59), new Vector2(42, 51), new Vector2(26, 51) },
            new[] { bottom.topLeft, bottom.topRight, bottom.bottomRight, bottom.bottomLeft });
        Assert.Equal(new Vector2(26, 47), centre.bottomLeft);
        Assert.Equal(new Vector2(42, 55), centre.topRight);
        // Corners follow the parent after construction: (-10 + 2 - 8, 0 + 3) = (-16, 3).
        parent.position = new Vector3(-10, 0, 0);
        Assert.Equal(new Vector2(-16, 3), bottom.bottomLeft);
    }

    static TileCollider Tile(float x, float y, params Vector2[] points)
    {
        var tile = BehaviourGenerator.Create<TileCollider>("Tile");
        tile.transform.position = new Vector3(x, y, 0);
        // Each point starts an edge to the next one and the last wraps to the first, so n points
        // close a loop of n edges and two points give the same edge twice.
        for (int i = 0; i < points.Length; i++)
        {
            var edge = BehaviourGenerator.Create<EdgeCollider2D>("Edge");
            edge.points = new[] { points[i], points[(i + 1) % points.Length] };
            edge.transform.SetParent(tile.transform, false);
        }
        return tile;
    }

    static MapCollider Box(float x, float y)
    {
        var box = BehaviourGenerator.Create<MapCollider>("Box");
        box.size = new Vector2(4, 8);
        box.transform.position = new Vector3(x, y, 0);
        return box;
    }

    [Fact]
    public void BoxIsStoppedByGroundWallAndSlope()
    {
        // A slope tile at (32, 16): its bottom from x 24 to 40 at y 16, its right wall at x 40 up
        // to 32, and the slope from (40, 32) down to (24, 16).
        var tile = Tile(32, 16, new Vector2(-8, 0), new Vector2(8, 0), new Vector2(8, 16));
        Func<float, float, float, float, MapCollisionResult> move = (x, y, moveX, moveY) => tile.CheckCollision(Box(x, y), new Vector2(moveX, moveY));

        // These results fit a box whose position is its bottom centre. Dropping, it lands on the
        // slope y = x - 8 at 28. Rising from 0, its 8-high top stops at 16, leaving it at 8.
        // Sliding left, it stops 2 right of the wall at 40.
        Assert.Equal(new Vector2(36, 28), move(36, 40, 0, -14).pushBackPosition);
        Assert.Equal(new Vector2(32, 8), move(32, 0, 0, 10).pushBackPosition);
        Assert.Equal(new Vector2(42, 20), move(50, 20, -12, 0).pushBackPosition);
        Assert.Equal(new Vector2(28, 20), move(20, 16, 8, 0).pushBackPosition);
        // Along x first, above the wall, then down onto the slope.
        MapCollisionResult corner = move(46, 36, -8, -10);
        Assert.True(corner.isHit);
        // At x 38 the slope stands at 30.
        Assert.Equal(new Vector2(38, 30), corner.pushBackPosition);
        MapCollisionResult free = move(60, 20, 5, -3);
        Assert.False(free.isHit);
        Assert.Equal(new Vector2(65, 17), free.pushBackPosition);
    }

    /// <summary>
    /// Only the last row of the 3-by-4 layer holds tiles, all gid 2, and their properties sit under
    /// key "1" as gid minus firstgid.
    /// </summary>
    const string groundMap = @"{""width"":3,""height"":4,""tilewidth"":16,""tileheight"":16,
""tilesets"":[{""firstgid"":1,""name"":""Ground"",""image"":""Ground.png"",""imagewidth"":32,""imageheight"":16,
""tileproperties"":{""1"":{""Collision"":""0_0_1_0_1_1_0_1"",""CollisionDirection"":""Bottom_Right_Top_Left"",
""GroundCollision"":""0_1_1_1"",""CeilingCollision"":""0_0_1_0"",""LeftWallCollision"":""0_0_0_1"",""RightWallCollision"":""1_0_1_1""}}}],
""layers"":[{""name"":""Ground"",""type"":""tilelayer"",""visible"":true,""width"":3,""height"":4,""data"":[0,0,0,0,0,0,0,0,0,2,2,2]}]}";

    [Fact]
    public void ActorOverBuiltMapLandsOnItsGround()
    {
        // The files are written under Resources in the output folder so that the JsonResource and
        // PrefabBuilder paths below can load them.
        string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "CollisionTests");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "GroundMap.json"), groundMap);
        File.WriteAllText(Path.Combine(folder, "Faller.prefab"),
            @"{""name"":""Faller"",""components"":[{""type"":""Actor"",""_mapCollider"":""""},{""type"":""MapCollider"",""size"":[12,30]}]}");
        BehaviourGenerator.Create<MapManager>().Change(new JsonResource("CollisionTests/GroundMap"));
        var actor = PrefabBuilder.Build<Actor>("CollisionTests/Faller");
        actor.OuterInitialize(new Vector2(16, 40));
        actor.Run();

        for (int i = 0; i < 40; i++)
        {
            actor.DoUpdate();
        }
        // The box is held to a tile's height, and stands on the ground's top at 16.
        Assert.Equal(new Vector2(16, 16), actor.position.global);
        Assert.Equal(new Vector2(12, 16), actor.rigidbodyMap.size);
        // Landing ended the fall: lifted, it starts falling again from rest.
        actor.OuterInitialize(new Vector2(16, 30));
        // Starting from rest, one frame drops it 0.25, from 30 to 29.75.
        actor.DoUpdate();
        Assert.Equal(new Vector2(16, 29.75f), actor.position.global);
    }
}
