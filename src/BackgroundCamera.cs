/*
 * Sets up a camera that clears to a solid colour, renders no layers and draws first. SetColor
 * changes that colour through the static instance.
 */
using UnityEngine;

[RequireComponent( typeof(Camera) )]
public class BackgroundCamera : MonoBehaviour
{

    private static BackgroundCamera myInstance;

    void Awake()
    {
        myInstance = this;

        camera.clearFlags = CameraClearFlags.SolidColor;
        camera.backgroundColor = new Color( 0 , 0 , 0 );
        camera.cullingMask = 0;
        camera.isOrthoGraphic = true;
        // Depth -1 draws before the GUI camera (depth 1) and the effect camera (depth 2).
        camera.depth = -1;
    }

    public static void SetColor( int R , int G , int B )
    {
        myInstance.camera.backgroundColor = new Color( R , G , B );
    }
}
