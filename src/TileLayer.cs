/*
 * Builds one map layer of tiles from its JSON data, then trims collision edges shared between
 * solid neighbours. The first layer reserved also records the map size and clears registered tile
 * collisions, guarded by a shared flag.
 */
using GalriVan;
using UnityEngine;

public class TileLayer : MapLayer
{
    public void Reserve(JSONObject jsonObject, int order)
    {
        base.Reserve(jsonObject, order);
        ReserveTiles(jsonObject, order);
    }
    private void ReserveTiles(JSONObject jsonObject, int order)
    {
        JSONArray data = jsonObject.GetArray("data");
        int w = jsonObject.GetInt("width").value;
        int h = jsonObject.GetInt("height").value;

        // Only the first layer sets the map size and clears the collision registry, so later
        // layers keep the colliders registered by earlier ones.
        if (MapCommon.isMapSizeInitialized == false)
        {
            MapCommon.mapSize = new IntVector2(w, h);
            TileCollisionManager.Clear();
            MapCommon.isMapSizeInitialized = true;
        }

        int j = 0;
        Tile[,] tiles = new Tile[w, h];

        // Data runs row by row from the top while y grows upward, so rows are walked from h-1
        // down; with w=3, h=2, entries 0-2 land at y=1 and entries 3-5 at y=0.
        for (int i = h - 1; i >= 0; i--)
        {
            for (int k = 0; k < w; k++)
            {
                int tileID = data.GetInt(j).value;

                // ID 1 is treated as empty like 0; only positive IDs create tiles.
                if (tileID == 1)
                    tileID = 0;

                if (tileID > 0)
                {
                    Tile newTile = TileGenerator.Create(tileID, new Vector2(k, i), order);
                    tiles[k, i] = newTile;
                    AddChildBehaviour(newTile);
                }

                j++;
            }
        }

        // Runs after the whole grid is filled because each check looks at neighbouring tiles.
        ReserveCollisions(tiles);
    }
    private void ReserveCollisions(Tile[,] tiles)
    {
        for (int i = 0; i < tiles.GetLength(0); i++)
        {
            for (int j = 0; j < tiles.GetLength(1); j++)
            {
                ReserveCollision(tiles, i, j);
            }
        }
    }
    /// <summary>
    /// Destroys each edge of a colliding tile that faces a colliding neighbour in this layer; edges
    /// on the map border or beside empty or non-colliding cells stay. Both tiles run this check, so
    /// a shared boundary loses both edges.
    /// </summary>
    private void ReserveCollision(Tile[,] tiles, int x, int y)
    {
        Tile current = tiles[x, y];

        if(current == null)
            return;

        if (current.property.hasCollision == false)
            return;

        if (y >= 1)
        {
            GameObject bottomCollider = current.collision.bottomCollider;
            Tile next = tiles[x, y - 1];
            if (bottomCollider != null && next != null && next.property.hasCollision == true)
                bottomCollider.Destroy();
        }

        if (y < tiles.GetLength(1) - 1)
        {
            GameObject topCollider = current.collision.topCollider;
            Tile next = tiles[x, y + 1];
            if (topCollider != null && next != null && next.property.hasCollision == true)
                topCollider.Destroy();
        }

        if (x >= 1)
        {
            GameObject leftCollider = current.collision.leftCollider;
            Tile next = tiles[x - 1, y];
            if (leftCollider != null && next != null && next.property.hasCollision == true)
                leftCollider.Destroy();
        }

        if (x < tiles.GetLength(0) - 1)
        {
            GameObject rightCollider = current.collision.rightCollider;
            Tile next = tiles[x + 1, y];
            if (rightCollider != null && next != null && next.property.hasCollision == true)
                rightCollider.Destroy();
        }
    }
    protected override void AfterStop()
    {
        Clear();
        DoDestroy();
    }
}
