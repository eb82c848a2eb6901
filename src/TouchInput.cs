using UnityEngine;

/// <summary>
/// The pointer as the game sees it.
/// </summary>
public class TouchInput
{
	public static Vector3 WorldPoint()
	{
		return Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}

	/// <summary>
	/// Ends every touch in progress; nothing more is sent for them.
	/// </summary>
	public static void Clear()
	{
		Touchable.ReleaseAllSwips();
	}
}
