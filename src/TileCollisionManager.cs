/*
 * Keeps one static map of colliders by IntVector2 position; Add stores or replaces the collider at
 * that position, and Clear empties the map.
 */
using System.Collections.Generic;
using UnityEngine;

public static class TileCollisionManager
{
    static Dictionary<IntVector2, CalculationalCollider> colliders = new Dictionary<IntVector2, CalculationalCollider>();

    public static void Clear()
    {
        colliders.Clear();
    }

    public static void Add( CalculationalCollider collider, IntVector2 position )
    {
        colliders[ position ] = collider;
    }
}
