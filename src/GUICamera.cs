/*
 * Configures an orthographic camera that renders only the GUI layer over lower-depth cameras. Add
 * parents objects to it through the static instance.
 */
using UnityEngine;

[RequireComponent( typeof( Camera ) )]
public class GUICamera : MonoBehaviour
{

    private static GUICamera myInstance;

    public static Camera cam { get { return myInstance.camera; } }

    void Awake()
    {
        myInstance = this;

        // Clearing only depth keeps the lower-depth cameras' image visible underneath.
        camera.clearFlags = CameraClearFlags.Depth;
        camera.isOrthoGraphic = true;
        camera.nearClipPlane = 0;
        camera.farClipPlane = 1000;
        camera.depth = 1;
        camera.cullingMask = GameLayer.guiLayerMask;
    }

    public static void Add( MonoBehaviour obj )
    {
        obj.transform.parent = myInstance.transform;
    }
}
