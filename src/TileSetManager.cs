/*
 * Builds one TileSet per entry in the map JSON's tilesets array, keeping JSON order so indexes
 * follow it. count and the indexer expose the sets through the inherited manager for
 * TileGenerator's backward search.
 */
using GalriVan;
using UnityEngine;

public class TileSetManager : ManagedBehaviour
{
    public void Reserve(JSONObject jsonObject)
    {
        ReserveTileSets(jsonObject);
    }
    private void ReserveTileSets(JSONObject jsonObject)
    {
        JSONArray jsonArray = jsonObject.GetArray("tilesets");

        for (int i = 0; i < jsonArray.length; i++)
        {
            TileSet tileSet = BehaviourGenerator.Create<TileSet>();
            tileSet.Reserve(jsonArray.GetObj(i));
            AddChildBehaviour(tileSet);
        }
    }
    protected override void AfterStop()
    {
        Clear();
    }
    public int count
    {
        get { return manager.objectCount; }
    }
    public TileSet this[int index]
    {
        get { return (TileSet)manager.GetObject(index); }
    }
}
