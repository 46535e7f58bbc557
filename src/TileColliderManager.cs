/*
 * Holds one shared MapCollisionData that any code can read or replace.
 */
using UnityEngine;

public static class TileColliderManager
{
    public static MapCollisionData collisionData { get; set; }
}
