public class MapDataHolder
{
    public readonly string mapName;

    public readonly int mapWidth;
    public readonly int mapHeight;

    public readonly int tileWidth;
    public readonly int tileHeight;

    /// <summary>
    /// Width and height are counted in tiles, and the tile sizes in pixels.
    /// </summary>
    public MapDataHolder( string mapName, JSONObject mapJson )
    {
        this.mapName = mapName;

        mapWidth = mapJson.GetInt( "width" ).value;
        mapHeight = mapJson.GetInt( "height" ).value;

        tileWidth = mapJson.GetInt( "tilewidth" ).value;
        tileHeight = mapJson.GetInt( "tileheight" ).value;
    }
}
