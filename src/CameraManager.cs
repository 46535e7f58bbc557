/*
 * Creates the main, resized and text cameras as child behaviours, exposes them through a static
 * instance, and pushes resolution changes to all three.
 */
using UnityEngine;

public class CameraManager : ManagedBehaviour
{
	private static CameraManager myInstance;

	public static CameraManager GetInstance()
	{
	    return myInstance;
	}

	public MainCamera main { get; private set; }
	public ResizedCamera resized { get; private set; }
    public TextCamera text { get; private set; }

    protected override void BehaviourInitialize()
    {
        myInstance = this;

        this.AddChildBehaviour(main = BehaviourGenerator.Create<MainCamera>(), true);
        this.AddChildBehaviour(resized = BehaviourGenerator.Create<ResizedCamera>(), true);
		this.AddChildBehaviour(text = BehaviourGenerator.Create<TextCamera>(), true);

		this.Run();
	}

	public void SetResolution(int width, int height)
	{
		// ResizedCamera reads Window.resolution, so it is set first; text is updated after resized
		// because TextCamera copies orthographicSize from Common.camera.resized.
		Window.resolution = new Vector2(width, height);
		main.UpdateResolution();
		resized.UpdateResolution();
		text.UpdateResolution();
	}
}
