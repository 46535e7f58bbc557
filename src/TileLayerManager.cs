/*
 * Creates a TileLayer per call with its sort order, parents it here and tracks it so stopping
 * clears it.
 */
using GalriVan;
using UnityEngine;

public class TileLayerManager : ManagedBehaviour
{
    public void Create(JSONObject jsonObject, int order)
    {
        TileLayer layer = BehaviourGenerator.Create<TileLayer>();
        layer.Reserve(jsonObject, order);
        layer.transform.parent = transform;
        AddChildBehaviour(layer);
    }
    protected override void AfterStop()
    {
        Clear();
    }
}
