public static class CheckPointManager
{
    /// <summary>
    /// The checkpoint goes back to the map's start, and lastCheckPointID to its first value.
    /// </summary>
    public static void
    Reset()
    {
        MapCommon.playerCheckPoint = MapCommon.playerStartPosition;
        MapCommon.lastCheckPointID = 0;
    }
}
