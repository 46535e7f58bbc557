/*
 * Loads a map's tile sets and layers from JSON into three child managers that are reachable
 * statically. BehaviourInitialize creates the managers, so Reserve must run after it. Reserve
 * clears the map-size flag, reserves the tile sets, and then creates the layers in array order.
 */
using UnityEngine;
using System;

public class MapLayerManager : ManagedBehaviour
{

    public static TileLayerManager tileLayerManager { get; private set; }
    public static ObjectLayerManager objectLayerManager { get; private set; }
    public static TileSetManager tileSetManager { get; private set; }

    /// <summary>
    /// The managers are stored in static properties, so a later MapLayerManager replaces them.
    /// </summary>
    protected override void BehaviourInitialize()
    {
        AddChildBehaviour( tileLayerManager = BehaviourGenerator.Create<TileLayerManager>() );
        AddChildBehaviour( objectLayerManager = BehaviourGenerator.Create<ObjectLayerManager>() );
        AddChildBehaviour( tileSetManager = BehaviourGenerator.Create<TileSetManager>() );
    }

    public void Reserve( JSONObject jsonObject )
    {
        MapCommon.isMapSizeInitialized = false;
        tileSetManager.Reserve( jsonObject );
        ReserveLayers( jsonObject );
    }

    void ReserveLayers( JSONObject jsonObject )
    {
        // Layers are created one at a time, so a throw on an unknown type leaves the earlier
        // layers already created.
        var layers = jsonObject.GetArray( "layers" );
        for ( int i = 0; i < layers.length; i++ )
        {
            var layerJson = layers.GetObj( i );

            // The type string is matched exactly, as Tiled writes it. Any other value throws.
            var type = layerJson.GetString( "type" );
            // The array index becomes the layer's order, so the first layer in the JSON gets order
            // 0.
            var order = i;
            switch ( type )
            {
                case "tilelayer":
                    tileLayerManager.Create( layerJson , order );
                    break;

                case "objectgroup":
                    objectLayerManager.Create( layerJson , order );
                    break;

                default:
                    throw new NotImplementedException();
            }
        }
    }
}
