/*
 * Creates object layers from JSON with the given order and registers each one as a child
 * behaviour.
 */
using UnityEngine;

public partial class ObjectLayerManager : ManagedBehaviour<ObjectLayer>
{
    public void Create( JSONObject jsonObject, int order )
    {
        ObjectLayer layer = new ObjectLayer( jsonObject, order, transform );
        AddChildBehaviour( layer );
    }
}
