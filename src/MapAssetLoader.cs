/// <summary>
/// Turns a JsonResource map asset into a MapData. Load parses the JSON once, then builds the map
/// header, the tile-set holder and the layer holder. The header must come first because the other
/// two holders take it in their constructors. Load then runs three independent loaders that fill
/// tileData, objectData and collisionData.
/// </summary>
public class MapAssetLoader
{
    private JsonResource mapAsset;

    private MapTileSetsDataHolder tileSetDataHolder;
    private MapLayerDataHolder layerDataHolder;

    public MapAssetLoader( JsonResource mapAsset )
    {
        this.mapAsset = mapAsset;
    }

    public MapDataHolder mapDataHolder { get; private set; }
    public MapData mapData
    {
        // A new MapData is built on every read from the stored parts, so reading this before Load
        // fails because mapDataHolder is still null.
        get { return new MapData( mapDataHolder.mapName, mapDataHolder.mapWidth, mapDataHolder.mapHeight, mapDataHolder.tileWidth, mapDataHolder.tileHeight, tileData, objectData, collisionData ); }
    }

    public MapTileData tileData { get; private set; }
    public MapObjectsData objectData { get; private set; }
    public MapCollisionData collisionData { get; private set; }

    public void Load()
    {
        JSONObject mapJson = mapAsset.Parse();

        LoadMapDataHolder( mapJson );
        LoadTileSetDataHolder( mapJson );
        LoadLayerDataHolder( mapJson );
        LoadMapDatas();
    }

    private void LoadMapDataHolder( JSONObject mapJson )
    {
        mapDataHolder = new MapDataHolder( mapAsset.name, mapJson );
    }

    private void LoadTileSetDataHolder( JSONObject mapJson )
    {
        JSONArray tileSetDataArray = mapJson.GetArray( "tilesets" );
        tileSetDataHolder = new MapTileSetsDataHolder( mapDataHolder, tileSetDataArray );
    }

    private void LoadLayerDataHolder( JSONObject mapJson )
    {
        JSONArray layerDataArray = mapJson.GetArray( "layers" );
        layerDataHolder = new MapLayerDataHolder( mapDataHolder, layerDataArray );
    }

    private void LoadMapDatas()
    {
        // Each loader walks the same layer tiles on its own; the loaders share the holders but not
        // each other's output.
        tileData = new MapTileDataLoader( mapDataHolder, tileSetDataHolder, layerDataHolder ).Load();
        objectData = new MapObjectDataLoader( mapDataHolder, tileSetDataHolder, layerDataHolder ).Load();
        collisionData = new MapCollisionDataLoader( mapDataHolder, tileSetDataHolder, layerDataHolder ).Load();
    }
}
