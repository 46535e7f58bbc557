/*
 * Static map state shared across the program: the next map, the current map and tile sizes, and
 * the player's start and checkpoint positions.
 */
using UnityEngine;

public static class MapCommon
{
    public static JsonResource nextMap { get; set; }
    public static MapData nextMapData { get; set; }
    public static bool isMapSizeInitialized { get; set; }
    public static IntVector2 mapSize { get; set; }
    public static IntVector2 tileSize { get; set; }
    /// <summary>
    /// Recomputed from tileSize on every read.
    /// </summary>
    public static IntVector2 tileHalfSize { get { return tileSize / 2; } }
    /// <summary>
    /// Scales tileSize by GameCommon.SpriteScale on every read, so setting tileSize updates this
    /// value too.
    /// </summary>
    public static Vector2 scaledTileSize { get { return new Vector2( tileSize.x * GameCommon.SpriteScale, tileSize.y * GameCommon.SpriteScale ); } }

    public static PlayerPosition playerStartPosition { get; set; }
    public static PlayerPosition playerCheckPoint { get; set; }
    public static int lastCheckPointID { get; set; }
}
