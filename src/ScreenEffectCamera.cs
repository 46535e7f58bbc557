/*
 * Configures the topmost camera, which renders only the Effect layer, and builds a curtain whose
 * alpha fades the screen. FadeOut and FadeIn run coroutines on the static instance that step the
 * curtain's alpha once per frame. They return the Coroutine so callers can wait on it.
 */
using UnityEngine;
using System.Collections;

[RequireComponent( typeof( Camera ) )]
public class ScreenEffectCamera : MonoBehaviour
{

    private static ScreenEffectCamera myInstance;

    private MeshRenderer curtain;

    public static Camera cam { get { return myInstance.camera; } }

    void Awake()
    {
        myInstance = this;

        camera.clearFlags = CameraClearFlags.Depth;
        camera.isOrthoGraphic = true;
        camera.nearClipPlane = 0;
        camera.farClipPlane = 1000;
        camera.depth = 2;
        camera.cullingMask = GameLayer.effectLayerMask;

        curtain = Resource.Prefab.GUI.ScreenCurtain.Build<MeshRenderer>();
    }

    public static void Add( MonoBehaviour obj )
    {
        obj.transform.parent = myInstance.transform;
    }

    public static void SetAlpha( float alpha )
    {
        var color = myInstance.curtain.material.color;
        color.a = alpha;
        myInstance.curtain.material.color = color;
    }

    public static Coroutine FadeOut( int frame )
    {
        
        return myInstance.StartCoroutine(FadeOutRoutine( frame ) );
    }

    /// <summary>
    /// The int frame count becomes a float, so i / frame is float division; a count of 4 gives
    /// alpha 0, 0.25, 0.5, 0.75 and 1 over five frames.
    /// </summary>
    static IEnumerator FadeOutRoutine( float frame )
    {
        for ( int i = 0; i <= frame; i++ )
        {
            SetAlpha( i / frame );
            yield return null;
        }
    }

    public static Coroutine FadeIn( int frame )
    {
        return myInstance.StartCoroutine( FadeInRoutine( frame ) );
    }

    static IEnumerator FadeInRoutine( float frame )
    {
        for ( int i = 0; i <= frame; i++ )
        {
            // Runs the same steps in reverse, from opaque to clear.
            SetAlpha( 1 - i / frame );
            yield return null;
        }
    }
}
