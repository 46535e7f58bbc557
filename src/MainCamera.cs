using UnityEngine;

[RequireComponent(typeof(Camera))]
public class MainCamera : ManagedBehaviour
{
    /// <summary>
    /// Sets x and y only, so the camera keeps its depth.
    /// </summary>
    public Vector2 position
    {
        set { Transformer.SetPosition(transform, value); }
    }

    protected override void BehaviourInitialize()
    {
        // Camera.main finds this camera by its tag.
        gameObject.tag = "MainCamera";

        // Draws every layer but the screen, GUI and effect layers, behind the other cameras.
        camera.isOrthoGraphic = true;
        camera.nearClipPlane = 0f;
        camera.farClipPlane = 1000f;
        camera.depth = -1;
        camera.cullingMask = GameLayer.mainLayerMask;
    }

    public void UpdateResolution()
    {
        Window.OptimizeResolution(camera);
    }
}
