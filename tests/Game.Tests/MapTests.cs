/*
 * Builds small tiled-map JSON documents in memory and loads them through MapAssetLoader. It checks
 * the tile meshes, object entries, collision edges and generated script text that result, then
 * drives the map and layer managers through the engine. Set, Layer and Map compose the JSON by
 * string concatenation. Load writes it to a resource file, loads it and deletes it, and Points
 * flattens an edge for comparison. Tiles are 16 by 16 unless replaced, a tile's x centre is its
 * column times the width, and the JSON's last row sits at y 0.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : EngineTest
{
    /// <summary>
    /// These are tile property objects whose values are underscore-separated numbers keyed by edge
    /// name. Block has ground, ceiling and both walls; Slope has a ground slope in place of ground
    /// and no left wall.
    /// </summary>
    const string Block = "{\"Collision\":\"0_0_1_0_1_1_0_1\",\"CollisionDirection\":\"Bottom_Right_Top_Left\",\"GroundCollision\":\"0_1_1_1\",\"CeilingCollision\":\"0_0_1_0\",\"LeftWallCollision\":\"0_0_0_1\",\"RightWallCollision\":\"1_0_1_1\"}";
    const string Slope = "{\"Collision\":\"0_0_1_0_1_1\",\"CollisionDirection\":\"Bottom_Right_Top\",\"CeilingCollision\":\"0_0_1_0\",\"RightWallCollision\":\"1_0_1_1\",\"GroundSlopeCollision\":\"0_0_1_1\"}";

    /// <summary>
    /// The image is 64 by 16, so with 16-pixel tiles it holds four tiles in a row and local id n
    /// spans u n/4 to (n+1)/4. properties is the inner text of tileproperties, keyed by local id
    /// (gid minus firstgid), and null leaves the key out.
    /// </summary>
    static string Set(int firstgid, string image, string properties)
    {
        return "{\"firstgid\":" + firstgid + ",\"name\":\"" + image + "\",\"image\":\"" + image + ".png\",\"imagewidth\":64,\"imageheight\":16"
            + (properties == null ? "" : ",\"tileproperties\":{" + properties + "}") + "}";
    }

    /// <summary>
    /// data is the comma-separated gid list, read row by row from the top. Passing "objectgroup" as
    /// type makes an object layer.
    /// </summary>
    static string Layer(string name, bool visible, int w, int h, string data, string type = "tilelayer")
    {
        return "{\"name\":\"" + name + "\",\"type\":\"" + type + "\",\"visible\":" + (visible ? "true" : "false")
            + ",\"width\":" + w + ",\"height\":" + h + ",\"data\":[" + data + "]}";
    }

    /// <summary>
    /// tileSets must already be comma-joined by the caller, while layers are joined here.
    /// </summary>
    static string Map(int w, int h, string tileSets, params string[] layers)
    {
        return "{\"width\":" + w + ",\"height\":" + h + ",\"tilewidth\":16,\"tileheight\":16,\"tilesets\":[" + tileSets
            + "],\"layers\":[" + string.Join(",", layers) + "]}";
    }

    /// <summary>
    /// The Resources/Map directory under the test output must already exist, since WriteAllText
    /// does not create it. The finally deletes the file even when Load throws, so no map is left
    /// behind for another test.
    /// </summary>
    static MapAssetLoader Load(string name, string json)
    {
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "Map");
        File.WriteAllText(Path.Combine(dir, name + ".json"), json);
        var loader = new MapAssetLoader(new JsonResource("Map/" + name));
        try { loader.Load(); }
        finally { File.Delete(Path.Combine(dir, name + ".json")); }
        return loader;
    }

    /// <summary>
    /// Disabled edges become null, so assertions compare enabled edges as two-point arrays and
    /// disabled ones with Assert.Null.
    /// </summary>
    static Vector2[] Points(EdgeCollisoinData edge)
    {
        return edge.enabled ? new[] { edge.startPoint, edge.endPoint } : null;
    }

    [Fact]
    public void LoaderMakesQuadsObjectsAndEdgesDisabledAgainstNeighbours()
    {
        // Two blocks side by side at the bottom; an event marker on a hidden layer.
        var loader = Load("TestLoad", Map(4, 2, Set(1, "CollisionTile", "\"1\":" + Block + ",\"2\":{\"EventID\":\"Kanban\",\"Direction\":\"Left\"}"),
            Layer("Ground", true, 4, 2, "0,0,0,0,2,2,0,0"),
            Layer("Objects", false, 4, 2, "0,0,0,3,0,0,0,0")));
        MapData map = loader.mapData;

        // The hidden Objects layer adds no quad, so only the two ground blocks count. The second
        // quad, in column 1, spans x 8 to 24 around its centre at 16.
        MapTileSetData tiles = map.tileData.tileSets[0];
        Assert.Equal(2, tiles.tileCount);
        Assert.Equal(new[] { new Vector3(8, 0, 1), new Vector3(8, 16, 1), new Vector3(24, 16, 1), new Vector3(24, 0, 1) }, tiles.vertices.Skip(4));
        // Gid 2 is local id 1, so its UVs run from 16/64 = 0.25 to 32/64 = 0.5 across the image.
        Assert.Equal(new[] { new Vector2(0.25f, 0), new Vector2(0.25f, 1), new Vector2(0.5f, 1), new Vector2(0.5f, 0) }, tiles.uv.Take(4));

        // There is one entry per cell per layer, empty cells included: 4 × 2 cells × 2 layers =
        // 16.
        Assert.Equal(16, map.objectData.objectDatas.Length);
        // Block cells carry no object properties, so the marker is the only entry with any. It
        // sits in column 3 (x = 48) of the top row (y = 16).
        MapObjectData marker = map.objectData.objectDatas.Single(o => o.properties.Count > 0);
        Assert.Equal(new Vector2(48, 16), marker.position);
        Assert.Equal(0, marker.order);
        Assert.Equal("Kanban", marker.properties["EventID"]);

        MapCollisionData collision = map.collisionData;
        // Hit collisions keep every edge, so the first block's right wall at x 8 stays enabled.
        // Move collisions disable the walls the two blocks share.
        Assert.Equal(new[] { new Vector2(8, 0), new Vector2(8, 16) }, Points(collision.hitCollisions[0].rightWallCollider));
        MapTileCollisionData left = collision.moveCollisions[0], right = collision.moveCollisions[1];
        Assert.Null(Points(left.rightWallCollider));
        Assert.Null(Points(right.leftWallCollider));
        Assert.Equal(new[] { new Vector2(-8, 0), new Vector2(-8, 16) }, Points(left.leftWallCollider));
        Assert.Equal(new[] { new Vector2(-8, 16), new Vector2(8, 16) }, Points(left.groundCollider));
        Assert.Equal(new[] { new Vector2(24, 0), new Vector2(24, 16) }, Points(right.rightWallCollider));

        // The check grids are indexed [column, JSON row]. Cell (0,1) lists both blocks, cell (2,1)
        // only the block whose right wall lies on x 24, and cell (3,1) stays null.
        Assert.Equal(new[] { left, right }, collision.checkMoves[0, 1]);
        Assert.Equal(new[] { collision.hitCollisions[1] }, collision.checkHits[2, 1]);
        Assert.Null(collision.checkHits[3, 1]);
    }

    [Fact]
    public void LoadedMapIsWrittenAsScript()
    {
        // The expected text below uses point decimals such as -7.5f, and the whole check runs
        // inside JsonTests.WithCommaDecimals.
        JsonTests.WithCommaDecimals(WriteMiniMapAsScript);
    }

    static void WriteMiniMapAsScript()
    {
        // One row: the block in column 0 and the Kanban event in column 1.
        string json = Map(2, 1, Set(1, "CollisionTile", "\"1\":" + Block + ",\"2\":{\"EventID\":\"Kanban\"}"), Layer("Ground", true, 2, 1, "2,3"));
        var loader = Load("Mini", json);
        MapData map = loader.mapData;

        // Tile data writes through a TextWriter, so the writer is flushed before the stream's
        // bytes are decoded.
        var stream = new MemoryStream();
        var writer = new StreamWriter(stream);
        map.tileData.ToScript(writer);
        writer.Flush();
        // E builds the expected text of one enabled edge from its two endpoints.
        Func<int, int, int, int, string> E = (a, b, c, d) => $"new EdgeCollisoinData(new Vector2({a}f,{b}f),new Vector2({c}f,{d}f),true)";
        // The block's slopes are disabled edges, written with their flag.
        string off = "new EdgeCollisoinData(new Vector2(0f,0f),new Vector2(0f,0f),false)";
        // Edges appear in the order ground (y 16), ceiling (y 0), left wall, right wall, then the
        // two disabled ones. A lone block has no neighbour to disable a wall, so the hit and move
        // arrays are the same text.
        string block = $"new MapTileCollisionData[]{{new MapTileCollisionData({E(-8, 16, 8, 16)},{E(-8, 0, 8, 0)},{E(-8, 0, -8, 16)},{E(8, 0, 8, 16)},{off},{off})}}";

        Assert.Equal("public static MapData Mini = new MapData( \"Mini\", 2, 1, 16, 16, MiniTile, MiniObject, MiniCollision );\n", map.ToScript());
        Assert.Equal("\tpublic static readonly MapObjectsData MiniObject = new MapObjectsData( \"Mini\",new MapObjectData[]{"
            + "new MapObjectData(new Vector2(0,0),0,new string[]{},new string[]{}),"
            + "new MapObjectData(new Vector2(16,0),0,new string[]{\"EventID\"},new string[]{\"Kanban\"})});\n", map.objectData.ToScript());
        // Both check grids are written only as their dimensions, without contents.
        Assert.Equal("\tpublic static readonly MapCollisionData MiniCollision = new MapCollisionData( \"Mini\"," + block + "," + block
            + ",new MapTileCollisionData[ 1, 1 ][],new MapTileCollisionData[ 1, 1 ][]);\n", map.collisionData.ToScript());
        Assert.Equal("\tpublic static readonly MapTileData MiniTile = new MapTileData( \"Mini\", 2, 1, new MapTileSetData[]{"
            + "\t\tnew MapTileSetData(\"CollisionTile\",\"CollisionTile\",2,new Vector3[]{new Vector3(-8f,0f,0f),new Vector3(-8f,16f,0f),new Vector3(8f,16f,0f),new Vector3(8f,0f,0f),"
            + "new Vector3(8f,0f,0f),new Vector3(8f,16f,0f),new Vector3(24f,16f,0f),new Vector3(24f,0f,0f)},new Vector2[]{new Vector2(0.25f,0f),new Vector2(0.25f,1f),new Vector2(0.5f,1f),"
            + "new Vector2(0.5f,0f),new Vector2(0.5f,0f),new Vector2(0.5f,1f),new Vector2(0.75f,1f),new Vector2(0.75f,0f)}),});", System.Text.Encoding.UTF8.GetString(stream.ToArray()));

        // With 15-pixel tiles the block's edges lie half a pixel off the grid; its ground is raised to half a tile.
        MapData odd = Load("Odd", json.Replace("\"tilewidth\":16", "\"tilewidth\":15").Replace("0_1_1_1", "0_0.5_1_0.5")).mapData;
        // Half the 15-pixel width gives ±7.5, and 0.5 of the 16-pixel tile height puts the ground
        // at y 8.
        Assert.Contains("new Vector2(-7.5f,8f),new Vector2(7.5f,8f)", odd.collisionData.ToScript());
    }

    [Fact]
    public void MapManagerBuildsMeshesActorsStartAndEdges()
    {
        // Blocks and a slope at the bottom; the player start, a Kanban event and a Tonmato enemy above.
        var loader = Load("TestBuild", Map(3, 2,
            Set(1, "CollisionTile", "\"1\":" + Block + ",\"2\":" + Slope + ",\"3\":{\"Player\":\"Start\",\"Direction\":\"Left\"}") + ","
                + Set(5, "EnemyTile", "\"1\":{\"EnemyID\":\"Tonmato\",\"Direction\":\"Right\"},\"2\":{\"EventID\":\"Kanban\",\"Direction\":\"Left\"}"),
            Layer("Ground", true, 3, 2, "4,7,6,2,3,0")));
        // In the top row, gids 4, 7 and 6 are the player start (first set, local 3), Kanban
        // (second set, local 2) and Tonmato (second set, local 1). The bottom row holds the block
        // and the slope.
        BehaviourGenerator.Create<DynamicObjectManager>();

        // One step lets the change take effect before the built objects are looked up.
        Common.map.Change(loader.mapData);
        Engine.Step();

        Transform built = Common.map.transform.Find("ObjectsParent");
        MeshFilter mesh = built.Find("CollisionTile").GetComponent<MeshFilter>();
        // The first set draws three quads (block, slope, start marker): 3 × 4 = 12 vertices and 3
        // × 2 triangles × 3 = 18 indices.
        Assert.Equal(12, mesh.mesh.vertices.Length);
        Assert.Equal(18, mesh.mesh.triangles.Length);
        Assert.Equal("EnemyTile", built.Find("EnemyTile").GetComponent<MeshRenderer>().material.mainTexture.name);
        var edges = built.GetComponentsInChildren<EdgeCollider2D>();
        Assert.Equal(6, edges.Count(e => e.gameObject.layer == LayerMask.NameToLayer("Wall")));
        // The slope lies in column 1, spanning x 8 to 24, and its edge rises across the whole
        // tile.
        Assert.Equal(new[] { new Vector2(8, 0), new Vector2(24, 16) }, edges.Single(e => e.gameObject.layer == LayerMask.NameToLayer("Slope")).points);
        Assert.Same(loader.collisionData, TileColliderManager.collisionData);

        Assert.Equal(new Vector2(0, 16), MapCommon.playerStartPosition.position);
        // The start tile's Left direction becomes -1.
        Assert.Equal(-1, MapCommon.playerStartPosition.direction);
        Assert.Equal(new Vector3(16, 16, 0), built.Find("Kanban(Clone)").position);
        Assert.Equal(new Vector3(32, 16, 0), built.Find("TonmatoNest").position);
    }

    [Fact]
    public void LayerManagerClonesTilesOnTheGridWithoutInnerEdges()
    {
        // This is set by hand before Reserve; no loader runs in this test.
        MapCommon.tileSize = new IntVector2(16, 16);
        var json = new JSONObject();
        // Blocks at (0,0), (1,0) and (1,1), the player start (second set) at (0,1), id 1 (empty) at (2,1); then an object layer.
        json.FromString(Map(3, 2, Set(1, "CollisionTile", "\"1\":" + Block) + "," + Set(5, "EnemyTile", "\"1\":{\"Player\":\"Start\",\"Direction\":\"Right\"}"),
            Layer("Ground", true, 3, 2, "6,2,1,2,2,0"), Layer("Things", true, 0, 0, "", "objectgroup")));
        var layers = BehaviourGenerator.Create<MapLayerManager>();

        layers.Reserve(json);
        Engine.Step();

        Tile[] tiles = MapLayerManager.tileLayerManager.GetComponentsInChildren<Tile>();
        // Gid 1 is local id 0 with no properties and makes no Tile, so only four cells appear, top
        // row first.
        Assert.Equal(new[] { new Vector2(0, 16), new Vector2(16, 16), new Vector2(0, 0), new Vector2(16, 0) }, tiles.Select(t => t.position));
        Assert.Equal("EnemyTile", tiles[0].GetComponentInChildren<SpriteRenderer>().sprite.texture.name);
        // Gid 2 is local id 1, cut from x 16 of the 64-pixel image.
        Assert.Equal(new Rect { x = 16, y = 0, width = 16, height = 16 }, tiles[1].GetComponentInChildren<SpriteRenderer>().sprite.rect);
        // Three blocks have 12 edges. Each of the two shared sides removes an edge from both of
        // its blocks, so 12 − 2 × 2 = 8.
        Assert.Equal(8, MapLayerManager.tileLayerManager.GetComponentsInChildren<EdgeCollider2D>().Length);
        // The bottom-right block has blocks to its left and above, so those colliders are absent.
        // Its bottom edge stays in local coordinates around the tile centre.
        GroundCollisionBehaviour inner = tiles[3].collision;
        Assert.True(inner.leftCollider == null && inner.topCollider == null);
        Assert.Equal(new[] { new Vector2(-8, 0), new Vector2(8, 0) }, inner.bottomCollider.GetComponent<EdgeCollider2D>().points);
        Assert.Equal(new Vector2(0, 16), MapCommon.playerStartPosition.position);
        Assert.NotNull(MapLayerManager.objectLayerManager.transform.Find("Things"));
    }

    [Fact]
    public void LoaderSkipsIdsBelowEveryFirstgidAndTilesWithoutProperties()
    {
        // The set starts at 3, so ids 0 and 2 fall below it; id 4 has no properties, id 5 is a block.
        MapData map = Load("TestBelow", Map(4, 1, Set(3, "CollisionTile", "\"2\":" + Block), Layer("Ground", true, 4, 1, "0,2,4,5"))).mapData;

        // Gids 0 and 2 are skipped. Gids 4 and 5 both get quads, so a tile without properties is
        // still drawn.
        Assert.Equal(2, map.tileData.tileSets[0].tileCount);
        Assert.All(map.objectData.objectDatas, o => Assert.Empty(o.properties));
        // Only gid 5 (local 2) gets collision; in column 3 its ceiling starts at 48 − 8 = 40.
        Assert.Equal(new Vector2(40, 0), Assert.Single(map.collisionData.hitCollisions).ceilingCollider.startPoint);
    }
}
