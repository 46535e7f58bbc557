/*
 * Builds an object layer from JSON by applying the shared MapLayer setup and then calling
 * InitializeObjects.
 */
using UnityEngine;

public class ObjectLayer : MapLayer
{

    public ObjectLayer( JSONObject jsonObject , int order , Transform layerParentObject )
    {
        Reserve( jsonObject , order );
        InitializeObjects( jsonObject , order );
    }

    void InitializeObjects( JSONObject jsonObject , int order )
    {
    }
}
