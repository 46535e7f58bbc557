/// <summary>
/// Bundles one map's name, sizes, and tile, object and collision data. ToScript emits a static
/// field that refers to fields named after the map with the suffixes Tile, Object and Collision.
/// Those fields are declared by the ToScript output of the other three types, so all four outputs
/// must be written together.
/// </summary>
public class MapData
{
    public readonly string name;

    public readonly IntVector2 mapSize;
    public readonly IntVector2 tileSize;

    public readonly MapTileData tileData;
    public readonly MapObjectsData objectData;
    public readonly MapCollisionData collisionData;

    public MapData( string name, int mapWidth, int mapHeight, int tileWidth, int tileHeight, MapTileData tileData, MapObjectsData objectData, MapCollisionData collisionData )
    {
        this.name = name;

        this.mapSize = new IntVector2( mapWidth, mapHeight );
        this.tileSize = new IntVector2( tileWidth, tileHeight );

        this.tileData = tileData;
        this.objectData = objectData;
        this.collisionData = collisionData;
    }

    public string ToScript()
    {
        string script = string.Empty;
        // For example, map Stage1 with 40×20 cells of 16×16 pixels gives new MapData( "Stage1",
        // 40, 20, 16, 16, Stage1Tile, Stage1Object, Stage1Collision ).
        script += string.Format( "public static MapData {0} = new MapData( \"{0}\", {1}, {2}, {3}, {4}, {0}Tile, {0}Object, {0}Collision );", name, mapSize.x, mapSize.y, tileSize.x, tileSize.y );

        return script + "\n";
    }
}
