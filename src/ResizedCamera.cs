/*
 * Orthographic camera that shows one textured quad, the screen. It crops the centre of the quad's
 * texture to the window resolution and scales its view so that the resolution fits the actual
 * display.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ResizedCamera : ManagedBehaviour
{
    /// <summary>
    /// Static, so the quad is built once and shared by every instance.
    /// </summary>
    private static GameObject screen;

    protected override void BehaviourInitialize()
    {
        InitializeCamera();
    }

    private void InitializeCamera()
    {
        camera.clearFlags = CameraClearFlags.Color;
        camera.backgroundColor = new Color(0, 0, 0);

        camera.isOrthoGraphic = true;
        camera.nearClipPlane = 0f;
        camera.farClipPlane = 1000f;
        camera.depth = 0;

        camera.cullingMask = Common.layer.screenMask;
    }

	public void UpdateResolution()
	{
		UpdateScreenResolution();
		UpdateCameraResolution();
	}

    private void UpdateScreenResolution()
    {
        // Built lazily on the first update; later calls only refresh its vertices and UVs.
        if(screen == null)
		{
            screen = new GameObject("Screen");
            screen.layer = GameLayer.screenLayer;
            screen.transform.parent = transform;
            screen.AddComponent<MeshRenderer>().sharedMaterial = Resource.Material.ScreenMaterial.Load();
            screen.AddComponent<MeshFilter>().sharedMesh = MeshBuilder.Build(Window.resolution);
            screen.transform.position = new Vector3(0, 0, 10);
        }

		int textureWidth = screen.GetComponent<MeshRenderer>().sharedMaterial.mainTexture.width;
		int textureHeight = screen.GetComponent<MeshRenderer>().sharedMaterial.mainTexture.height;

        Vector2 displayRatio = new Vector2();
        // Fraction of the texture the window covers on each axis, centred on 0.5: a 640x480 window
        // on a 1024x512 texture gives u from 0.1875 to 0.8125 and v from 0.03125 to 0.96875.
        displayRatio.x = Window.resolution.x / textureWidth;
        displayRatio.y = Window.resolution.y / textureHeight;

		float topLeftX = 0.5f - displayRatio.x / 2f;
		float topRightX = 0.5f + displayRatio.x / 2f;
		float bottomRightY = 0.5f + displayRatio.y / 2f;
		float bottomLeftY = 0.5f - displayRatio.y / 2f;

        // The UVs pair by index with the vertices from MeshBuilder.GetVertices: left-bottom,
        // left-top, right-top, right-bottom.
        Vector2[] uvs = new Vector2[] {
            new Vector2(topLeftX, bottomLeftY),
            new Vector2(topLeftX, bottomRightY),
            new Vector2(topRightX, bottomRightY),
            new Vector2(topRightX, bottomLeftY)
        };

        screen.GetComponent<MeshFilter>().sharedMesh.vertices = MeshBuilder.GetVertices(Window.resolution);
        screen.GetComponent<MeshFilter>().sharedMesh.uv = uvs;
    }

    private void UpdateCameraResolution()
    {
        float resizedFactor = 1;

        // Fits whichever axis is tighter: for 640x480 on a 1920x1080 display the height limits,
        // the factor is 480/1080, and the size is 540 times 0.444, which is 240, half the window
        // height.
        if (Window.resolution.x / Window.resolution.y >= (float)Screen.width / Screen.height)
        {
            resizedFactor = Window.resolution.x / Screen.width;
        }
        else
        {
			resizedFactor = Window.resolution.y / Screen.height;
        }

        camera.orthographicSize = Screen.height / 2 * resizedFactor;
    }
}
