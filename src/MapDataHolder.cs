/*
 * Parses a tile-map JSON into holder objects for the loaders and defines the result types they
 * produce. MapDataHolder reads the map and tile sizes. MapTileSetsDataHolder keeps one
 * MapTileSetDataHolder per tileset entry, each with its firstgid, its image size, and per-tile
 * properties or edge collisions keyed by local tile ID. MapLayerDataHolder flattens every layer
 * into MapTileDataHolder cells with y counted from the bottom and a draw order. The remaining
 * types are containers, some with ToScript writers that emit C# source text.
 */
using UnityEngine;
using GalriVan;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public class MapDataHolder
{
    public readonly string mapName;

    public readonly int mapWidth;
    public readonly int mapHeight;

    public readonly int tileWidth;
    public readonly int tileHeight;

    public MapDataHolder( string mapName, JSONObject mapJson )
    {
        this.mapName = mapName;

        // The map size is in cells and the tile size in pixels; every pixel position the loaders
        // compute is a cell index times the tile size.
        mapWidth = mapJson.GetInt( "width" ).value;
        mapHeight = mapJson.GetInt( "height" ).value;

        tileWidth = mapJson.GetInt( "tilewidth" ).value;
        tileHeight = mapJson.GetInt( "tileheight" ).value;
    }
}

/// <summary>
/// Tile sets are kept in JSON array order, and GetTileSet relies on firstgid rising along that
/// order.
/// </summary>
class MapTileSetsDataHolder
{
    MapTileSetDataHolder[] tileSetDataHolders;

    public MapTileSetsDataHolder( MapDataHolder mapDataHolder , JSONArray tileSetsJson )
    {
        tileSetDataHolders = new MapTileSetDataHolder[ tileSetsJson.length ];

        for ( int i = 0; i < tileSetsJson.length; i++ )
        {
            tileSetDataHolders[ i ] = new MapTileSetDataHolder( mapDataHolder, tileSetsJson.GetObj( i ), i );
        }
    }

    public int tileSetCount { get { return tileSetDataHolders.Length; } }

    public MapTileSetDataHolder GetTileSetDataHolder( int tileSetID ) { return tileSetDataHolders[ tileSetID ]; }

    /// <summary>
    /// Returns the last tile set whose firstgid is at most tileID, stopping at the first set that
    /// starts above it. With firstgids 1 and 65, ID 70 gives the second set and ID 10 the first. ID
    /// 0 and any ID below the first firstgid fall back to set 0. An empty tileset array throws on
    /// the first line.
    /// </summary>
    public MapTileSetDataHolder GetTileSet( int tileID )
    {
        MapTileSetDataHolder foundTileSetDataHolder = tileSetDataHolders[ 0 ];
        foreach ( var tileSetDataHolder in tileSetDataHolders )
        {
            if ( tileSetDataHolder.HasNotTileID( tileID ) ) { break; }
            foundTileSetDataHolder = tileSetDataHolder;
        }
        return foundTileSetDataHolder;
    }
}

class MapTileSetDataHolder
{
    MapDataHolder mapDataHolder;

    /// <summary>
    /// The first global tile ID of this set. Global ID minus firstgid gives the local ID used as
    /// the key in the property and collision dictionaries.
    /// </summary>
    int firstgid;

    public MapTileSetDataHolder( MapDataHolder mapDataHolder , JSONObject tileSetJson, int id )
    {
        this.mapDataHolder = mapDataHolder;

        // id is this set's position in the tileset array; MapTileDataLoader uses it to pick the
        // matching per-set loader.
        this.id = id;
        firstgid = tileSetJson.GetInt( "firstgid" ).value;
        tileSetName = tileSetJson.GetString( "name" ).value;

        // Keeps only the text before the first dot, so tiles.png becomes tiles and a.b.png becomes
        // a.
        imageName = tileSetJson.GetString( "image" ).value.Split( '.' )[ 0 ];
        imageWidth = tileSetJson.GetInt( "imagewidth" ).value;
        imageHeight = tileSetJson.GetInt( "imageheight" ).value;

        propertyKeys = new Dictionary<int, string[]>();
        propertyValues = new Dictionary<int, string[]>();
        collisions = new Dictionary<int, MapTileCollisionData>();
        LoadProperties( tileSetJson );
    }

    public int id { get; private set; }
    public string tileSetName { get; private set; }

    public string imageName { get; private set; }
    public int imageWidth { get; private set; }
    public int imageHeight { get; private set; }
    public Dictionary<int, string[]> propertyKeys { get; private set; }
    public Dictionary<int, string[]> propertyValues { get; private set; }
    public Dictionary<int, MapTileCollisionData> collisions { get; private set; }

    /// <summary>
    /// Each tile entry goes to exactly one dictionary: entries with a Collision key become edge
    /// collisions, and all others become property lists. Keys are local tile IDs parsed with
    /// int.Parse, which throws on a non-integer key.
    /// </summary>
    void LoadProperties( JSONObject tileSetJson )
    {
        if ( !tileSetJson.HasKey( "tileproperties" ) ) { return; }

        JSONObject tilePropertiesJson = tileSetJson.GetObj( "tileproperties" );

        foreach ( var key in tilePropertiesJson.fieldNames )
        {
            var currentTileID = int.Parse( key );
            var currentTileProperty = tilePropertiesJson.GetObj( key );
            if(!currentTileProperty.HasKey("Collision"))
            {
                LoadObjectProperty( currentTileProperty, currentTileID );
            }
            else
            {
                LoadCollisionProperty( currentTileProperty, currentTileID );
            }
        }
    }

    /// <summary>
    /// Keys and values are stored as parallel arrays in fieldNames order, and MapObjectData later
    /// pairs them back up by index. A tile ID already present makes Dictionary.Add throw.
    /// </summary>
    void LoadObjectProperty(JSONObject currentTileProperty , int currentTileID)
    {
        List<string> currentPropertyKeys = new List<string>();
        List<string> currentPropertyValues = new List<string>();

        foreach ( var propertyKey in currentTileProperty.fieldNames )
        {
            currentPropertyKeys.Add( propertyKey );
            currentPropertyValues.Add( currentTileProperty.GetString( propertyKey ) );
        }

        propertyKeys.Add( currentTileID , currentPropertyKeys.ToArray() );
        propertyValues.Add( currentTileID , currentPropertyValues.ToArray() );
    }

    /// <summary>
    /// The Collision key only selects this path; the six named edge keys carry the geometry, and
    /// any that are missing come back disabled.
    /// </summary>
    void LoadCollisionProperty( JSONObject currentTileProperty, int currentTileID )
    {
        EdgeCollisoinData ground = LoadEdgeCollider( currentTileProperty, "GroundCollision" );
        EdgeCollisoinData ceiling = LoadEdgeCollider( currentTileProperty, "CeilingCollision" );
        EdgeCollisoinData leftWall = LoadEdgeCollider( currentTileProperty, "LeftWallCollision" );
        EdgeCollisoinData rightWall = LoadEdgeCollider( currentTileProperty, "RightWallCollision" );

        EdgeCollisoinData groundSlope = LoadEdgeCollider( currentTileProperty, "GroundSlopeCollision" );
        EdgeCollisoinData ceilingSlope = LoadEdgeCollider( currentTileProperty, "CeilingSlopeCollision" );

        collisions.Add( currentTileID, new MapTileCollisionData( ground , ceiling , leftWall , rightWall , groundSlope , ceilingSlope ) );

    }

    /// <summary>
    /// Parses x1_y1_x2_y2, given as fractions of a tile, and scales them to pixels. x is shifted by
    /// -0.5 to match the mesh vertices, which are offset by half a tile the same way. With 16×16
    /// tiles, 0_1_1_1 gives an edge from (-8, 16) to (8, 16), along the top of the cell. Fewer than
    /// four parts throws, and extra parts are ignored.
    /// </summary>
    EdgeCollisoinData LoadEdgeCollider(JSONObject property , string edgeName)
    {
        if ( property.HasKey( edgeName ) )
        {
            var edgePoints = property.GetString( edgeName ).value.Split( '_' );
            var foundPoints = new float[] { float.Parse( edgePoints[ 0 ], CultureInfo.InvariantCulture ), float.Parse( edgePoints[ 1 ], CultureInfo.InvariantCulture ), float.Parse( edgePoints[ 2 ], CultureInfo.InvariantCulture ), float.Parse( edgePoints[ 3 ], CultureInfo.InvariantCulture ) };
            return new EdgeCollisoinData( new Vector2( ( foundPoints[ 0 ] - 0.5f )* mapDataHolder.tileWidth, foundPoints[ 1 ] * mapDataHolder.tileHeight ), new Vector2( ( foundPoints[ 2 ] - 0.5f) * mapDataHolder.tileWidth , foundPoints[3] * mapDataHolder.tileHeight ) ,true);
        }
        return new EdgeCollisoinData( false );
    }

    /// <summary>
    /// True when tileID lies before this set's range; GetTileSet uses this to end its scan.
    /// </summary>
    public bool HasNotTileID( int tileID ) { return tileID < firstgid; }

    public int GetLocalTileID( int globalTileID ) { return globalTileID - firstgid; }

    /// <summary>
    /// An unknown ID gives an empty array rather than null, so MapObjectData always receives two
    /// arrays of equal length.
    /// </summary>
    public string[] GetPropertyKeys( int tileID ) { return propertyKeys.ContainsKey( GetLocalTileID( tileID ) ) ? propertyKeys[ GetLocalTileID( tileID ) ] : new string[ 0 ]; }
    public string[] GetPropertyValues( int tileID ) { return propertyValues.ContainsKey( GetLocalTileID( tileID ) ) ? propertyValues[ GetLocalTileID( tileID ) ] : new string[ 0 ]; }

    /// <summary>
    /// Returns null, not a disabled collision, for tiles without collision; MapCollisionDataLoader
    /// skips those tiles.
    /// </summary>
    public MapTileCollisionData GetCollision(int tileID) { return collisions.ContainsKey( GetLocalTileID( tileID ) ) ? collisions[ GetLocalTileID( tileID ) ] : null; }
}

/// <summary>
/// Reads every layer in the constructor, and expects each layer object to carry visible and data.
/// </summary>
class MapLayerDataHolder
{
    readonly MapDataHolder mapDataHolder;
    readonly JSONArray layersJson;

    public MapLayerDataHolder( MapDataHolder mapDataHolder, JSONArray layersJson )
    {
        this.mapDataHolder = mapDataHolder;
        this.layersJson = layersJson;
        tiles = new List<MapTileDataHolder>();
        Load();
    }

    public List<MapTileDataHolder> tiles { get; private set; }

    void Load()
    {

        // Flattens row-major data with y counted from the bottom, and gives later layers lower
        // order values. On a 10×8 map, j = 23 gives x 3 and y 8 - 2 - 1 = 5. With three layers,
        // layer 0 gets order 2.
        for ( int i = 0; i < layersJson.length; i++ )
        {
            var visible = layersJson.GetObj( i ).GetBool( "visible" );
            var tileDatas = layersJson.GetObj( i ).GetArray( "data" );
            for ( int j = 0; j < tileDatas.length; j++ )
            {
                var tileData = tileDatas.GetInt( j );
                var x = j % mapDataHolder.mapWidth;
                var y = mapDataHolder.mapHeight - ( j / mapDataHolder.mapWidth )-1;
                var order = layersJson.length - i - 1;
                // Empty cells (ID 0) and cells of invisible layers are still added; each loader
                // decides what to skip.
                tiles.Add( new MapTileDataHolder( tileData, x, y, order, visible ) );
            }
        }
    }


}

/// <summary>
/// One cell of one layer: its global tile ID, cell position, draw order and the layer's visibility.
/// </summary>
class MapTileDataHolder
{
    public readonly int id;
    public readonly int x;
    public readonly int y;
    public readonly int order;
    public readonly bool visible;

	public MapTileDataHolder(int id , int x , int y , int order , bool visible)
    {
        this.id = id;
        this.x = x;
        this.y = y;
        this.order = order;
        this.visible = visible;
    }
}

/// <summary>
/// Copies the parallel key/value arrays into a new dictionary. A duplicate key makes Add throw, and
/// values must be at least as long as keys.
/// </summary>
public struct MapObjectData
{
    public readonly Vector2 position;
    public readonly int order;
    public readonly Dictionary<string,string> properties;

    public MapObjectData(Vector2 position, int order , string[] keys , string[] values)
    {
        this.position = position;
        this.order = order;

        properties = new Dictionary<string, string>();
        for ( int i = 0; i < keys.Length; i++ ) { properties.Add( keys[ i ], values[ i ] ); }
    }
}

public class MapObjectsData
{
    public readonly string name;
    public readonly MapObjectData[] objectDatas;

    public MapObjectsData(string name , MapObjectData[] objectDatas)
    {
        this.name = name;
        this.objectDatas = objectDatas;
    }

    /// <summary>
    /// Each entry becomes a constructor call with its position, order and two string arrays. Keys
    /// and values come from the same dictionary, so they enumerate in matching order. Trailing
    /// commas are trimmed at each level, and an entry without properties emits new string[]{}.
    /// </summary>
    public string ToScript()
    {
        string script = string.Empty;

        script += "\t" + string.Format("public static readonly MapObjectsData {0}Object = new MapObjectsData( \"{0}\",new MapObjectData[]{{", name);
        foreach ( var data in objectDatas )
        {
            script += string.Format( "new MapObjectData(new Vector2({0},{1}),{2}," , data.position.x , data.position.y , data.order );
            script += "new string[]{";
            foreach ( var key in data.properties.Keys )
            {
                script += string.Format( "\"{0}\"," , key );
            }
            script = script.TrimEnd( ',' );
            script += "},new string[]{";
            foreach ( var value in data.properties.Values )
            {
                script += string.Format( "\"{0}\"," , value );
            }
            script = script.TrimEnd( ',' );
            script += "}),";
        }
        script = script.TrimEnd( ',' );
        script += "});";

        return script + "\n";
    }
}

/// <summary>
/// colliders repeats the six edges in constructor order: ground, ceiling, left wall, right wall,
/// ground slope, ceiling slope.
/// </summary>
public class MapTileCollisionData
{
    public readonly EdgeCollisoinData groundCollider;
    public readonly EdgeCollisoinData ceilingCollider;
    public readonly EdgeCollisoinData leftWallCollider;
    public readonly EdgeCollisoinData rightWallCollider;

    public readonly EdgeCollisoinData groundSlopeCollider;
    public readonly EdgeCollisoinData ceilingSlopeCollider;

    public readonly EdgeCollisoinData[] colliders;

    public MapTileCollisionData(EdgeCollisoinData groundCollider, EdgeCollisoinData ceilingCollider, EdgeCollisoinData leftWallCollider, EdgeCollisoinData rightWallCollider , EdgeCollisoinData groundSlopeCollider , EdgeCollisoinData ceilingSlopeCollider)
    {
        this.groundCollider = groundCollider;
        this.ceilingCollider = ceilingCollider;
        this.leftWallCollider = leftWallCollider;
        this.rightWallCollider = rightWallCollider;

        this.groundSlopeCollider = groundSlopeCollider;
        this.ceilingSlopeCollider = ceilingSlopeCollider;

        this.colliders = new EdgeCollisoinData[] { groundCollider , ceilingCollider , leftWallCollider , rightWallCollider , groundSlopeCollider , ceilingSlopeCollider };
    }

    /// <summary>
    /// Moves every edge by (x, y), disabled ones included, and keeps each edge's flag.
    /// </summary>
    public MapTileCollisionData( MapTileCollisionData original, float x, float y )
    {
        this.groundCollider = original.groundCollider.GetPositional( x , y );
        this.ceilingCollider = original.ceilingCollider.GetPositional( x , y );
        this.leftWallCollider = original.leftWallCollider.GetPositional( x , y );
        this.rightWallCollider = original.rightWallCollider.GetPositional( x , y );
        this.groundSlopeCollider = original.groundSlopeCollider.GetPositional( x , y );
        this.ceilingSlopeCollider = original.ceilingSlopeCollider.GetPositional( x , y );

        this.colliders = new EdgeCollisoinData[] { groundCollider, ceilingCollider, leftWallCollider, rightWallCollider, groundSlopeCollider, ceilingSlopeCollider };
    }
}

public class MapTileData
{
    public readonly string name;
    public readonly IntVector2 size;
    public readonly MapTileSetData[] tileSets;

    public MapTileData(string name , int w , int h , MapTileSetData[] tileSets)
    {
        this.name = name;
        this.size = new IntVector2( w, h );
        this.tileSets = tileSets;
    }

    /// <summary>
    /// Writes straight to the StreamWriter. Vertices and UVs use the invariant culture with an f
    /// suffix, and item commas are written between entries instead of being trimmed afterwards. The
    /// comma after the last tile set is allowed in a C# array initializer.
    /// </summary>
    public void ToScript(StreamWriter writer)
    {
        writer.Write("\t" + string.Format("public static readonly MapTileData {0}Tile = new MapTileData( \"{0}\", {1}, {2}, new MapTileSetData[]{{", name, size.x, size.y));

        foreach ( var tileSet in tileSets )
        {
            writer.Write("\t\t" + string.Format( "new MapTileSetData(\"{0}\",\"{1}\",{2},new Vector3[]{{" , tileSet.name , tileSet.textureName , tileSet.tileCount ) );
            for ( int i = 0; i < tileSet.vertices.Length; i++ )
            {
                var vertex = tileSet.vertices[ i ];
                writer.Write(string.Format(CultureInfo.InvariantCulture, "new Vector3({0}f,{1}f,{2}f)", vertex.x, vertex.y, vertex.z));
                if ( i < tileSet.vertices.Length - 1 )
                {
                    writer.Write( "," );
                }
            }
            writer.Write( "}," );
            writer.Write("new Vector2[]{");
            for ( int i = 0; i < tileSet.uv.Length; i++ )
            {
                var uv = tileSet.uv[ i ];
                writer.Write(string.Format(CultureInfo.InvariantCulture, "new Vector2({0}f,{1}f)", uv.x, uv.y ));
                if ( i < tileSet.uv.Length - 1 )
                {
                    writer.Write("," );
                }
            }
            writer.Write( "}" );
            writer.Write( ")," );
        }

        writer.Write("});");
    }
}

/// <summary>
/// Mesh input for one tile set: tileCount quads with four vertices and four UVs each, so both
/// arrays hold tileCount × 4 entries.
/// </summary>
public struct MapTileSetData
{
    public readonly string name;
    public readonly string textureName;
    public readonly int tileCount;
    public readonly Vector3[] vertices;
    public readonly Vector2[] uv;
    
    public MapTileSetData( string name , string textureName , int tileCount , Vector3[] vertices , Vector2[] uv )
    {
        this.name = name;
        this.textureName = textureName;
        this.tileCount = tileCount;
        this.vertices = vertices;
        this.uv = uv;
    }
}

/// <summary>
/// direction is -1, 0 or 1, as set by ObjectBuilder.
/// </summary>
public class PlayerPosition
{
    public readonly Vector2 position;
    public readonly int direction;

    public PlayerPosition(Vector2 position , int direction)
    {
        this.position = position;
        this.direction = direction;
    }
}

/// <summary>
/// Parses one tile's properties into flags and values on construction, and each Initialize step
/// reads only its own keys.
/// </summary>
public class TileProperty
{
    private readonly JSONObject jsonObject;

    public TileProperty() { }

    public TileProperty( JSONObject jsonObject )
    {
        this.jsonObject = jsonObject;
        InitializeCollision();
        InitializePlayer();
        InitializeEnemy();
        InitializeItem();
        InitializeEvent();
    }

    public bool hasCollision { get; private set; }
    public Vector2[] collisionPoints { get; private set; }
    public CollisionDirection[] collisionDirections { get; private set; }

    public bool hasPlayer { get; private set; }
    public int playerDirection { get; private set; }

    public bool hasEnemy { get; private set; }
    public string enemyID { get; private set; }
    public int enemyDirection { get; private set; }

    public bool hasItem { get; private set; }
    public string itemID { get; private set; }

    public bool hasEvent { get; private set; }
    public string eventID { get; private set; }

    /// <summary>
    /// Collision holds x_y pairs joined by underscores, and CollisionDirection holds enum names
    /// joined the same way. For example, 0_0_16_0 gives the points (0, 0) and (16, 0). An odd
    /// number of coordinates throws, and so does an unknown direction name in Enum.Parse.
    /// </summary>
    void InitializeCollision()
    {
        hasCollision = jsonObject.HasKey( "Collision" );
        if ( !hasCollision ) { return; }

        var pointsStr = jsonObject.GetString( "Collision" ).value.Split( '_' );
        var points = new List<Vector2>();

        for ( int i = 0; i < pointsStr.Length; i += 2 )
        {
            var x = float.Parse( pointsStr[ i ], CultureInfo.InvariantCulture );
            var y = float.Parse( pointsStr[ i + 1 ], CultureInfo.InvariantCulture );

            var point = new Vector2( x, y );
            points.Add( point );
        }
        collisionPoints = points.ToArray();

        var directionStr = jsonObject.GetString( "CollisionDirection" ).value.Split( '_' );
        collisionDirections = new CollisionDirection[ directionStr.Length ];
        for ( int i = 0; i < directionStr.Length; i++ )
        {
            collisionDirections[ i ] = ( CollisionDirection ) Enum.Parse( typeof( CollisionDirection ) , directionStr[ i ] );
        }
    }

    void InitializePlayer()
    {
        hasPlayer = jsonObject.HasKey( "Player" );
        if ( !hasPlayer ) { return; }
        var directionText = jsonObject.GetString( "Direction" ).value;
        playerDirection = GetDirection( directionText );
    }

    void InitializeEnemy()
    {
        hasEnemy = jsonObject.HasKey( "EnemyID" );
        if ( !hasEnemy ) { return; }
        enemyID = jsonObject.GetString( "EnemyID" ).value;
        var directionText = jsonObject.GetString( "Direction" ).value;
        enemyDirection = GetDirection( directionText );
    }

    void InitializeItem()
    {
        hasItem = jsonObject.HasKey( "ItemID" );
        if ( !hasItem ) { return; }
        itemID = jsonObject.GetString( "ItemID" ).value;
    }

    void InitializeEvent()
    {
        hasEvent = jsonObject.HasKey( "EventID" );
        if ( !hasEvent ) { return; }
        eventID = jsonObject.GetString( "EventID" ).value;
    }

    /// <summary>
    /// Anything other than exactly Right or Left, including a lower-case spelling, gives 0.
    /// </summary>
    int GetDirection(string directionText)
    {
        if ( directionText == "Right" ) { return 1; }
        if ( directionText == "Left" ) { return -1; }
        return 0;
    }
}
