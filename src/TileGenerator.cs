/*
 * Creates a map tile from a global tile ID by finding the tileset that holds it and cloning that
 * set's template tile.
 */
using UnityEngine;

public static class TileGenerator
{
    public static Tile Create(int tileID, Vector2 position, int order)
    {
        TileSet tileSet = GetTileSetFromTileID(tileID);
        Tile origin = tileSet.GetTile(tileID);
        Tile newTile = origin.Instantiate(position, order);

        return newTile;
    }
    private static TileSet GetTileSetFromTileID(int tileID)
    {
        TileSetManager tileSets = MapLayerManager.tileSetManager;
        // Scans from the last set down and takes the first whose firstgid is at or below the ID;
        // returns null when the ID is below every firstgid.
        for (int i = tileSets.count - 1; i >= 0; i--)
        {
            if (tileSets[i].NotContains(tileID) == false)
                return tileSets[i];
        }
        return null;
    }
}
