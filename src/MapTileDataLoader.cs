/*
 * Builds mesh data for each tile set. One TileSetLoader per set, chosen by the set's id, collects
 * a quad and its UVs for each counted cell the base walk routes to it. Load then gathers the
 * results into MapTileSetData in set order.
 */
using System.Collections.Generic;

using UnityEngine;

internal class MapTileDataLoader : MapDataLoaderBase
{
    private TileSetLoader[] tileSetLoaders;

    public MapTileDataLoader( MapDataHolder mapDataHolder, MapTileSetsDataHolder tileSetDataHolder, MapLayerDataHolder layerDataHolder )
        : base( mapDataHolder, tileSetDataHolder, layerDataHolder )
    {
        tileSetLoaders = new TileSetLoader[ tileSetCount ];

        for ( int i = 0; i < tileSetCount; i++ )
        {
            tileSetLoaders[ i ] = new TileSetLoader( mapDataHolder, tileSetDataHolder.GetTileSetDataHolder( i ) );
        }
    }

    private int tileSetCount { get { return tileSetDataHolder.tileSetCount; } }

    public MapTileData Load()
    {
        StartLoad();

        MapTileSetData[] tileSetDatas = new MapTileSetData[ tileSetCount ];
        for ( int i = 0; i < tileSetCount; i++ )
        {
            tileSetDatas[ i ] = tileSetLoaders[ i ].Load();
        }

        return new MapTileData( mapDataHolder.mapName, mapDataHolder.mapWidth, mapDataHolder.mapHeight, tileSetDatas );
    }

    protected override void AnalyzeTile( MapTileDataHolder tileDataHolder, MapTileSetDataHolder tileSetDataHolder )
    {
        tileSetLoaders[ tileSetDataHolder.id ].AnalyzeTile( tileDataHolder );
    }

    private class TileSetLoader
    {
        private readonly MapDataHolder mapDataHolder;
        private readonly MapTileSetDataHolder tileSetDataHolder;

        private int tileCount;
        private List<Vector3> vertices;
        private List<Vector2> uv;

        public TileSetLoader( MapDataHolder mapDataHolder, MapTileSetDataHolder tileSetDataHolder )
        {
            this.mapDataHolder = mapDataHolder;
            this.tileSetDataHolder = tileSetDataHolder;

            tileCount = 0;
            vertices = new List<Vector3>();
            uv = new List<Vector2>();
        }

        public void AnalyzeTile( MapTileDataHolder tileDataHolder )
        {
            if ( !tileDataHolder.visible )
                return;

            int localTileID = tileSetDataHolder.GetLocalTileID( tileDataHolder.id );
            // Cells whose global ID is at or below this set's firstgid are skipped; this includes
            // empty cells (ID 0), which the base walk routes to set 0.
            if ( localTileID <= 0 )
                return;

            tileCount++;

            // Computes the UV size of one tile as a fraction of the image, and the number of tiles
            // per image row. With a 128×64 image and 16×16 tiles, the UV size is 0.125 × 0.25 and
            // each row holds 8 tiles.
            float tileWidth = ( float )mapDataHolder.tileWidth / tileSetDataHolder.imageWidth;
            float tileHeight = ( float )mapDataHolder.tileHeight / tileSetDataHolder.imageHeight;

            int cellCountX = tileSetDataHolder.imageWidth / mapDataHolder.tileWidth;
            int cellCountY = tileSetDataHolder.imageHeight / mapDataHolder.tileHeight;

            // The column is the local ID mod the row count and the row is the local ID divided by
            // it, counted from the image top; V is flipped with 1 - vStart. In that image, local
            // ID 10 is column 2, row 1, so uStart is 0.25 and V runs from 0.5 to 0.75.
            float uStart = localTileID % cellCountX * tileWidth;
            float vStart = localTileID / cellCountX * tileHeight;

            // The quad corners go bottom-left, top-left, top-right, bottom-right, the order the
            // builder's triangles expect. They are shifted left by half a tile to match the
            // collision edges, and z is the layer order.
            vertices.Add( new Vector3( ( -0.5f + tileDataHolder.x ) * mapDataHolder.tileWidth, tileDataHolder.y * mapDataHolder.tileHeight, tileDataHolder.order ) );
            vertices.Add( new Vector3( ( -0.5f + tileDataHolder.x ) * mapDataHolder.tileWidth, ( tileDataHolder.y + 1 ) * mapDataHolder.tileHeight, tileDataHolder.order ) );
            vertices.Add( new Vector3( ( -0.5f + tileDataHolder.x + 1 ) * mapDataHolder.tileWidth, ( tileDataHolder.y + 1 ) * mapDataHolder.tileHeight, tileDataHolder.order ) );
            vertices.Add( new Vector3( ( -0.5f + tileDataHolder.x + 1 ) * mapDataHolder.tileWidth, tileDataHolder.y * mapDataHolder.tileHeight, tileDataHolder.order ) );
            // The UVs pair with the vertices by index, so the bottom corners get the lower V and
            // the top corners the higher V.
            uv.Add( new Vector2( uStart + 0 * tileWidth, 1 - vStart - 1 * tileHeight ) );
            uv.Add( new Vector2( uStart + 0 * tileWidth, 1 - vStart + 0 * tileHeight ) );
            uv.Add( new Vector2( uStart + 1 * tileWidth, 1 - vStart + 0 * tileHeight ) );
            uv.Add( new Vector2( uStart + 1 * tileWidth, 1 - vStart - 1 * tileHeight ) );
        }

        public MapTileSetData Load()
        {
            return new MapTileSetData( tileSetDataHolder.tileSetName, tileSetDataHolder.imageName, tileCount, vertices.ToArray(), uv.ToArray() );
        }
    }
}
