using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes its actor fall and stops it at the edges of the built map around its tile, so it lands
/// on the ground and stands there.
/// </summary>
public class RigidbodyMap : ManagedBehaviour
{
    /// <summary>
    /// Pixels a frame that the fall grows each frame.
    /// </summary>
    private const float gravity = 0.25f;

    public Vector2 size;
    private float fall;

    protected override void
    AfterUpdate()
    {
        // The fall stays under half a tile a frame, so the bottom never passes the tiles around.
        fall = (fall + gravity).Limit(0.0f, MapCommon.tileHalfSize.y - 1);

        Vector2 position = transform.position;
        MapTileCollisionData[,][] checkMoves = TileColliderManager.collisionData.checkMoves;
        int x = Mathf.RoundToInt(position.x / MapCommon.tileSize.x).Limit(0, checkMoves.GetLength(0) - 1);
        int y = ((int)Mathf.Floor(position.y / MapCommon.tileSize.y)).Limit(0, checkMoves.GetLength(1) - 1);

        List<EdgeCollisoinData> edges = new List<EdgeCollisoinData>();
        foreach (MapTileCollisionData tile in checkMoves[x, y] ?? new MapTileCollisionData[0])
        {
            edges.AddRange(tile.colliders);
        }

        MapCollisionResult result = TileCollider.Move(position, size, new Vector2(0.0f, -fall), edges);
        Transformer.SetPosition(transform, result.pushBackPosition);
        if (result.isHit)
            fall = 0.0f;
    }
}
