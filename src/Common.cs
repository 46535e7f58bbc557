/*
 * Gathers the game's managers and layer masks behind static properties. Each manager property
 * calls that manager's GetInstance on every read, so it reflects whichever instance has registered
 * itself by then.
 */
using UnityEngine;

/// <summary>
/// The game's single managers and layer masks, in one place.
/// </summary>
public static class Common
{
    public static CameraManager camera
    {
        get { return CameraManager.GetInstance(); }
    }

    public static MapManager map
    {
        get { return MapManager.GetInstance(); }
    }

    public static ScreenEffectManager screenEffect
    {
        get { return ScreenEffectManager.GetInstance(); }
    }

    public static DynamicObjectManager dinamicObjects
    {
        get { return DynamicObjectManager.GetInstance(); }
    }

    private static readonly LayerMasks layerMasks = new LayerMasks();

    public static LayerMasks layer
    {
        get { return layerMasks; }
    }

    public class LayerMasks
    {
        public readonly int screenMask = GameLayer.screenLayerMask;
        /// <summary>
        /// A mask with only the bit of the layer named Text set.
        /// </summary>
        public readonly int textMask = 1 << LayerMask.NameToLayer("Text");
    }
}
