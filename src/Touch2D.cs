using UnityEngine;
using System;

/// <summary>
/// Mouse button 0 as a touch on the screen, updated once a frame by the game's input manager.
/// </summary>
public static class Touch2D
{
	public static event Action<Touch2DEventArgs> OnTouchDown = (e)=>{};
	public static event Action<Touch2DEventArgs> Touching = (e)=>{};
	public static event Action<Touch2DEventArgs> OnTouchUp = (e)=>{};
	
	/// <summary>
	/// Frames the touch has been held, 0 while up.
	/// </summary>
	public static int touchFrameCount
	{
		get;private set;
	}
	
	/// <summary>
	/// The touch in virtual pixels from the screen's centre, as GUI objects' local positions are.
	/// </summary>
	public static Vector2 touchVirtualPosition
	{
		get;private set;
	}
	
	public static void Update()
	{
		Vector2 touchScreenPosition = Input.mousePosition;
		touchVirtualPosition = new Vector2(
			(touchScreenPosition.x - Screen.width / 2f) * Window.deviceToVirtualRaitio.x,
			(touchScreenPosition.y - Screen.height / 2f) * Window.deviceToVirtualRaitio.y);
		Touch2DEventArgs e = new Touch2DEventArgs(touchScreenPosition);
		
		if (Input.GetMouseButton(0))
		{
			touchFrameCount++;
			if (touchFrameCount == 1)
				OnTouchDown(e);
			Touching(e);
		}
		else if (touchFrameCount > 0)
		{
			touchFrameCount = 0;
			OnTouchUp(e);
		}
	}
}
