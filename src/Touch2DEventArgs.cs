using UnityEngine;

/// <summary>
/// The argument of Touch2D's events.
/// </summary>
public class Touch2DEventArgs : System.EventArgs
{
	public Touch2DEventArgs(Vector2 touchScreenPosition)
	{
		this.touchScreenPosition = touchScreenPosition;
	}
	
	public Vector2 touchScreenPosition
	{
		get;private set;
	}
}
