/*
 * Builds MapCollisionData from the layer tiles in three passes. The base walk places each tile's
 * collision template, offset to its cell, into hitCollisions and the hitMap grid.
 * AnalyzeMoveCollisions then makes a second copy per solid cell, with edges that touch a solid
 * neighbour disabled. AnalyzeCollisionMap finally records, for every cell, the non-null entries of
 * the 3×3 block around it in each grid. The passes in Load must keep this order, because each one
 * reads the grid the pass before it filled.
 */
using System.Collections.Generic;

using UnityEngine;

internal class MapCollisionDataLoader : MapDataLoaderBase
{
    private List<MapTileCollisionData> hitCollisions;
    private List<MapTileCollisionData> moveCollisions;

    /// <summary>
    /// Indexed [x, y] with y counting upward. A cell holds the collision of the last tile placed
    /// there in layer order, while the lists keep every tile.
    /// </summary>
    private MapTileCollisionData[ , ] hitMap;
    private MapTileCollisionData[ , ] moveMap;

    /// <summary>
    /// Jagged per-cell arrays; a cell with no collision anywhere in its 3×3 block stays null rather
    /// than holding an empty array.
    /// </summary>
    private MapTileCollisionData[ , ][] checkHits;
    private MapTileCollisionData[ , ][] checkMoves;

    public MapCollisionDataLoader( MapDataHolder mapDataHolder, MapTileSetsDataHolder tileSetDataHolder, MapLayerDataHolder layerDataHolder )
        : base( mapDataHolder, tileSetDataHolder, layerDataHolder )
    {            
        hitCollisions = new List<MapTileCollisionData>();
        moveCollisions = new List<MapTileCollisionData>();

        hitMap = new MapTileCollisionData[ mapDataHolder.mapWidth, mapDataHolder.mapHeight ];
        moveMap = new MapTileCollisionData[ mapDataHolder.mapWidth, mapDataHolder.mapHeight ];

        checkHits = new MapTileCollisionData[ mapDataHolder.mapWidth, mapDataHolder.mapHeight ][ ];
        checkMoves = new MapTileCollisionData[ mapDataHolder.mapWidth, mapDataHolder.mapHeight ][ ];
    }

    public MapCollisionData Load()
    {
        StartLoad();

        AnalyzeMoveCollisions();
        AnalyzeCollisionMap();

        return new MapCollisionData( mapDataHolder.mapName, hitCollisions.ToArray(), moveCollisions.ToArray(), checkHits, checkMoves );
    }

    /// <summary>
    /// Tiles whose local ID has no collision entry are skipped. Otherwise the template, already
    /// centred horizontally on its cell origin, is shifted by that origin in pixels; for example,
    /// cell (3, 2) with 16×16 tiles moves by (48, 32).
    /// </summary>
    protected override void AnalyzeTile( MapTileDataHolder tileDataHolder, MapTileSetDataHolder tileSetDataHolder )
    {
        MapTileCollisionData collisionData = tileSetDataHolder.GetCollision( tileDataHolder.id );

        if ( collisionData == null )
            return;

        int blockOffset = tileDataHolder.x * mapDataHolder.tileWidth;
        int yOffset = tileDataHolder.y * mapDataHolder.tileHeight;

        MapTileCollisionData collision = new MapTileCollisionData( collisionData, blockOffset, yOffset );
        hitCollisions.Add( collision );
        hitMap[ tileDataHolder.x, tileDataHolder.y ] = collision;
    }

    /// <summary>
    /// For each solid cell, an edge is disabled when the adjacent cell has the facing edge enabled.
    /// Ground is disabled when the cell above has a ceiling or ceiling slope, and ceiling when the
    /// cell below has a ground or ground slope. A wall is disabled when the neighbour has the
    /// opposite wall. Two stacked solid blocks therefore both lose the ground/ceiling pair between
    /// them.
    /// </summary>
    private void AnalyzeMoveCollisions()
    {
        for ( int x = 0; x < mapDataHolder.mapWidth; x++ )
        {
            for ( int y = 0; y < mapDataHolder.mapHeight; y++ )
            {
                if ( !ExistCollision( hitMap, x, y ) )
                    continue;

                MapTileCollisionData targetData = hitMap[ x, y ];
                EdgeCollisoinData ground = targetData.groundCollider;
                EdgeCollisoinData ceiling = targetData.ceilingCollider;
                EdgeCollisoinData leftWall = targetData.leftWallCollider;
                EdgeCollisoinData rightWall = targetData.rightWallCollider;
                EdgeCollisoinData groundSlope = targetData.groundSlopeCollider;
                EdgeCollisoinData ceilingSlope = targetData.ceilingSlopeCollider;

                if ( ExistCollision( hitMap, x, y + 1 ) )
                {
                    if ( hitMap[ x, y + 1 ].ceilingCollider.enabled || hitMap[ x, y + 1 ].ceilingSlopeCollider.enabled )
                        ground = new EdgeCollisoinData( false );
                }
                if ( ExistCollision( hitMap, x, y - 1 ) )
                {
                    if ( hitMap[ x, y - 1 ].groundCollider.enabled || hitMap[ x, y - 1 ].groundSlopeCollider.enabled )
                        ceiling = new EdgeCollisoinData( false );
                }
                if ( ExistCollision( hitMap, x - 1, y ) )
                {
                    if ( hitMap[ x - 1, y ].rightWallCollider.enabled )
                        leftWall = new EdgeCollisoinData( false );
                }
                if ( ExistCollision( hitMap, x + 1, y ) )
                {
                    if ( hitMap[ x + 1, y ].leftWallCollider.enabled )
                        rightWall = new EdgeCollisoinData( false );
                }

                // Slopes follow the same vertical rule as flat edges, so a slope is turned off by
                // any ceiling-type edge above it or ground-type edge below it.
                if ( ExistCollision( hitMap, x, y + 1 ) )
                {
                    if ( hitMap[ x, y + 1 ].ceilingCollider.enabled || hitMap[ x, y + 1 ].ceilingSlopeCollider.enabled )
                        groundSlope = new EdgeCollisoinData( false );
                }
                if ( ExistCollision( hitMap, x, y - 1 ) )
                {
                    if ( hitMap[ x, y - 1 ].groundCollider.enabled || hitMap[ x, y - 1 ].groundSlopeCollider.enabled )
                        ceilingSlope = new EdgeCollisoinData( false );
                }

                MapTileCollisionData collision = new MapTileCollisionData(
					ground, ceiling,
					leftWall, rightWall,
					groundSlope, ceilingSlope );

                moveCollisions.Add( collision );
                moveMap[ x, y ] = collision;
            }
        }
    }

    /// <summary>
    /// Neighbours are listed row by row: the row above (x, then x+1, then x-1), then the same row,
    /// then the row below. Missing cells and cells outside the map are left out, so a corner cell
    /// gets at most four entries.
    /// </summary>
    private void AnalyzeCollisionMap()
    {
        for ( int x = 0; x < mapDataHolder.mapWidth; x++ )
        {
            for ( int y = 0; y < mapDataHolder.mapHeight; y++ )
            {
                List<MapTileCollisionData> neighbours = new List<MapTileCollisionData>();

                // Hit
                if ( ExistCollision( hitMap, x, y + 1 ) )
                {
                    neighbours.Add( hitMap[ x, y + 1 ] );
                }
                if ( ExistCollision( hitMap, x + 1, y + 1 ) )
                {
                    neighbours.Add( hitMap[ x + 1, y + 1 ] );
                }
                if ( ExistCollision( hitMap, x - 1, y + 1 ) )
                {
                    neighbours.Add( hitMap[ x - 1, y + 1 ] );
                }

                if ( ExistCollision( hitMap, x, y ) )
                {
                    neighbours.Add( hitMap[ x, y ] );
                }
                if ( ExistCollision( hitMap, x + 1, y ) )
                {
                    neighbours.Add( hitMap[ x + 1, y ] );
                }
                if ( ExistCollision( hitMap, x - 1, y ) )
                {
                    neighbours.Add( hitMap[ x - 1, y ] );
                }

                if ( ExistCollision( hitMap, x, y - 1 ) )
                {
                    neighbours.Add( hitMap[ x, y - 1 ] );
                }
                if ( ExistCollision( hitMap, x + 1, y - 1 ) )
                {
                    neighbours.Add( hitMap[ x + 1, y - 1 ] );
                }
                if ( ExistCollision( hitMap, x - 1, y - 1 ) )
                {
                    neighbours.Add( hitMap[ x - 1, y - 1 ] );
                }

                // The array is created only when at least one neighbour exists; otherwise the loop
                // runs zero times and the slot stays null.
                if ( neighbours.Count > 0 )
                    checkHits[ x, y ] = new MapTileCollisionData[ neighbours.Count ];
                for ( int i = 0; i < neighbours.Count; i++ )
                {
                    checkHits[ x, y ][ i ] = neighbours[ i ];
                }

                List<MapTileCollisionData> moveNeighbours = new List<MapTileCollisionData>();

                // Move
                if ( ExistCollision( moveMap, x, y + 1 ) )
                {
                    moveNeighbours.Add( moveMap[ x, y + 1 ] );
                }
                if ( ExistCollision( moveMap, x + 1, y + 1 ) )
                {
                    moveNeighbours.Add( moveMap[ x + 1, y + 1 ] );
                }
                if ( ExistCollision( moveMap, x - 1, y + 1 ) )
                {
                    moveNeighbours.Add( moveMap[ x - 1, y + 1 ] );
                }

                if ( ExistCollision( moveMap, x, y ) )
                {
                    moveNeighbours.Add( moveMap[ x, y ] );
                }
                if ( ExistCollision( moveMap, x + 1, y ) )
                {
                    moveNeighbours.Add( moveMap[ x + 1, y ] );
                }
                if ( ExistCollision( moveMap, x - 1, y ) )
                {
                    moveNeighbours.Add( moveMap[ x - 1, y ] );
                }

                if ( ExistCollision( moveMap, x, y - 1 ) )
                {
                    moveNeighbours.Add( moveMap[ x, y - 1 ] );
                }
                if ( ExistCollision( moveMap, x + 1, y - 1 ) )
                {
                    moveNeighbours.Add( moveMap[ x + 1, y - 1 ] );
                }
                if ( ExistCollision( moveMap, x - 1, y - 1 ) )
                {
                    moveNeighbours.Add( moveMap[ x - 1, y - 1 ] );
                }

                if ( moveNeighbours.Count > 0 )
                    checkMoves[ x, y ] = new MapTileCollisionData[ moveNeighbours.Count ];
                for ( int i = 0; i < moveNeighbours.Count; i++ )
                {
                    checkMoves[ x, y ][ i ] = moveNeighbours[ i ];
                }
            }
        }
    }

    /// <summary>
    /// The range checks come before the array read, so neighbour probes past the map border return
    /// false instead of indexing outside the grid.
    /// </summary>
    private bool ExistCollision( MapTileCollisionData[ , ] map, int x, int y )
    {
        if ( !BooleanEX.isBetween( x, 0, mapDataHolder.mapWidth - 1 ) )
            return false;
        if ( !BooleanEX.isBetween( y, 0, mapDataHolder.mapHeight - 1 ) )
            return false;
        if ( map[ x, y ] == null )
            return false;

        return true;
    }
}
