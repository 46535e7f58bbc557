/*
 * Turns every layer cell into a MapObjectData carrying its pixel position and its tile's property
 * list. No cell is skipped: empty cells and tiles without properties produce entries with no
 * properties, and ObjectBuilder places nothing for those.
 */
using System.Collections.Generic;

using UnityEngine;

internal class MapObjectDataLoader : MapDataLoaderBase
{
    private List<MapObjectData> objectDatas;

    public MapObjectDataLoader( MapDataHolder mapDataHolder, MapTileSetsDataHolder tileSetDataHolder, MapLayerDataHolder layerDataHolder )
        : base( mapDataHolder, tileSetDataHolder, layerDataHolder )
    {
        objectDatas = new List<MapObjectData>();
    }

    public MapObjectsData Load()
    {
        StartLoad();
        return new MapObjectsData( mapDataHolder.mapName, objectDatas.ToArray() );
    }

    protected override void AnalyzeTile( MapTileDataHolder tileDataHolder, MapTileSetDataHolder tileSetDataHolder )
    {
        // The position is the cell origin with no half-tile shift; for example, cell (3, 2) with
        // 16×16 tiles gives (48, 32).
        Vector2 position = new Vector2( tileDataHolder.x * mapDataHolder.tileWidth, tileDataHolder.y * mapDataHolder.tileHeight );
        string[] propertyKeys = tileSetDataHolder.GetPropertyKeys( tileDataHolder.id );
        string[] propertyValues = tileSetDataHolder.GetPropertyValues( tileDataHolder.id );

        objectDatas.Add( new MapObjectData( position, tileDataHolder.order, propertyKeys, propertyValues ) );
    }
}
