/*
 * Starts loading a test map on Awake and builds it under this transform the first time Z is held.
 */
using UnityEngine;

public class MapLoadTester : MonoBehaviour
{
    MapAssetLoader loader;

    bool isLoaded;

    void Awake()
    {
        loader = new MapAssetLoader( Resource.JSON.Map.LoadTestMap );
        loader.Load();
    }

    void Update()
    {
        if ( Input.GetKey( KeyCode.Z ) && !isLoaded ) {
            isLoaded = true;
            MapBuilder.Build( loader.mapData , transform );
        }
    }

}
