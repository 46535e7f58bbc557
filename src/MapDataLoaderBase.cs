/// <summary>
/// Shared driver for the three map loaders. StartLoad walks every layer cell in order, finds the
/// cell's tile set by global ID, and passes both to the subclass's AnalyzeTile. Subclasses collect
/// results in their own fields, call StartLoad from Load, and then build their output.
/// </summary>
internal abstract class MapDataLoaderBase
{
    protected readonly MapDataHolder mapDataHolder;
    protected readonly MapTileSetsDataHolder tileSetDataHolder;
    protected readonly MapLayerDataHolder layerDataHolder;

    public MapDataLoaderBase( MapDataHolder mapDataHolder, MapTileSetsDataHolder tileSetDataHolder, MapLayerDataHolder layerDataHolder )
    {
        this.mapDataHolder = mapDataHolder;
        this.tileSetDataHolder = tileSetDataHolder;
        this.layerDataHolder = layerDataHolder;
    }

    protected void StartLoad()
    {
        foreach ( MapTileDataHolder tileDataHolder in layerDataHolder.tiles )
        {
            MapTileSetDataHolder tileSetDataHolder = this.tileSetDataHolder.GetTileSet( tileDataHolder.id );
            AnalyzeTile( tileDataHolder, tileSetDataHolder );
        }
    }

    protected abstract void AnalyzeTile( MapTileDataHolder tileDataHolder, MapTileSetDataHolder tileSetDataHolder );
}
