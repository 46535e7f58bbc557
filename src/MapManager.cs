/*
 * Scene-side entry point for switching maps. Change with a JsonResource parses it through
 * MapAssetLoader and forwards the resulting MapData. Change with a MapData records the sizes in
 * MapCommon, replaces the ObjectsParent holder, clears TileCollisionManager and rebuilds the map
 * under the new parent. ResetObjectsParent uses myInstance, so BehaviourInitialize must have run
 * first.
 */
using UnityEngine;


public class MapManager : ManagedBehaviour
{
    static MapManager myInstance;
    static Transform objectsParent;

    public static MapManager GetInstance()
    {
        return myInstance;
    }

    protected override void BehaviourInitialize()
    {
        myInstance = this;
    }
    protected override void AfterStop()
    {
        ResetObjectsParent();
    }

    private void ResetObjectsParent()
    {
        // Destroying the old parent removes every tile mesh, object and edge collider the previous
        // build placed under it.
        if ( objectsParent != null )
            GameObjectEx.Destroy( objectsParent.gameObject );

        objectsParent = new GameObject( "ObjectsParent" ).transform;
        objectsParent.parent = myInstance.transform;
    }

    /// <summary>
    /// mapResourceで指定されたJsonResourceをMapDataHolderに変換し、マップを構築する
    /// </summary>
    public void Change( JsonResource mapResource )
    {
        MapAssetLoader mapLoader = new MapAssetLoader( mapResource );
        mapLoader.Load();
        Change( mapLoader.mapData );
    }

    public void Change( MapData mapData )
    {
        MapCommon.mapSize = new IntVector2( mapData.mapSize.x, mapData.mapSize.y );
        MapCommon.tileSize = new IntVector2( mapData.tileSize.x, mapData.tileSize.y );

        ResetObjectsParent();
        TileCollisionManager.Clear();
        MapBuilder.Build( mapData, objectsParent );
    }
}
