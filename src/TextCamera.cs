/*
 * Orthographic camera at depth 1 that clears only depth, drawing the text layer over the depth-0
 * resized camera's image at the same scale.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class TextCamera : ManagedBehaviour
{
    protected override void BehaviourInitialize()
    {
		InitializeCamera();
    }
    private void InitializeCamera()
    {
        camera.clearFlags = CameraClearFlags.Depth;

        camera.isOrthoGraphic = true;
        camera.nearClipPlane = 0f;
        camera.farClipPlane = 1000f;
        camera.depth = 1;

        camera.cullingMask = Common.layer.textMask;
    }

	public void UpdateResolution()
	{
		camera.orthographicSize = Common.camera.resized.camera.orthographicSize;
	}
}
