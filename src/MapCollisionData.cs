/*
 * Holds a map's tile edge colliders in three forms. hitCollisions keeps every edge of each solid
 * tile. moveCollisions keeps the same tiles with shared inner edges disabled. Two grids hold
 * per-cell neighbour arrays. ToScript emits C# source for a static readonly field that recreates
 * the two lists.
 */
using System.Globalization;
using UnityEngine;

public class MapCollisionData
{
    public readonly string mapName;

    public readonly MapTileCollisionData[] hitCollisions;
    public readonly MapTileCollisionData[] moveCollisions;

    public readonly MapTileCollisionData[,][] checkHits;
    public readonly MapTileCollisionData[,][] checkMoves;

    public MapCollisionData( string mapName,
        MapTileCollisionData[] hitCollisions, MapTileCollisionData[] moveCollisions,
        MapTileCollisionData[,][] checkHits, MapTileCollisionData[,][] checkMoves )
    {
        this.mapName = mapName;
        this.hitCollisions = hitCollisions;
        this.moveCollisions = moveCollisions;
        this.checkHits = checkHits;
        this.checkMoves = checkMoves;
    }

    public string ToScript()
    {
        string script = string.Empty;

        // For a map named Stage1 this begins with public static readonly MapCollisionData
        // Stage1Collision = new MapCollisionData( "Stage1",.
        script += "\t" + string.Format( "public static readonly MapCollisionData {0}Collision = new MapCollisionData( \"{0}\",", mapName );
        script += MapTileCollisionsDatasToScript( hitCollisions ) + ",";
        script += MapTileCollisionsDatasToScript( moveCollisions ) + ",";
        // The neighbour grids are written as new 1×1 arrays with a null entry, so an instance
        // created from the script has no neighbour data.
        script +=
            "new MapTileCollisionData[ 1, 1 ][]," +
            "new MapTileCollisionData[ 1, 1 ][]";
        script += ");";

        return script + "\n";
    }

    /// <summary>
    /// Emits one six-argument constructor call per tile, with the edges in the same order the
    /// MapTileCollisionData constructor takes them. TrimEnd drops the final comma, and an empty
    /// array gives new MapTileCollisionData[]{}.
    /// </summary>
    private string MapTileCollisionsDatasToScript( MapTileCollisionData[] tileCollision )
    {
        string script = string.Empty;
        script += "new MapTileCollisionData[]{";

        foreach ( MapTileCollisionData data in tileCollision )
        {
            string[] collisions = {
				EdgeCollisionToScript( data.groundCollider ),
				EdgeCollisionToScript( data.ceilingCollider ),
				EdgeCollisionToScript( data.leftWallCollider ),
				EdgeCollisionToScript( data.rightWallCollider ),
				EdgeCollisionToScript( data.groundSlopeCollider ),
				EdgeCollisionToScript( data.ceilingSlopeCollider )
			};
            script += string.Format( "new MapTileCollisionData({0},{1},{2},{3},{4},{5}),", collisions );
        }

        script = script.TrimEnd( ',' );
        script += "}";

        return script;
    }

    /// <summary>
    /// Writes the two points as float literals, whatever the current culture, and the enabled flag.
    /// </summary>
    private string EdgeCollisionToScript( EdgeCollisoinData collision )
    {
        string script = string.Empty;

        script += "new EdgeCollisoinData(";
        script += string.Format( CultureInfo.InvariantCulture, "new Vector2({0}f,{1}f)", collision.startPoint.x, collision.startPoint.y ) + ",";
        script += string.Format( CultureInfo.InvariantCulture, "new Vector2({0}f,{1}f)", collision.endPoint.x, collision.endPoint.y ) + ",";
        script += collision.enabled ? "true" : "false";
        script += ")";

        return script;
    } 
}
