/*
 * Holds a global, mutable sprite scale factor that defaults to 1.
 */
using UnityEngine;

public static class GameCommon
{
    public static float SpriteScale = 1f;
}
