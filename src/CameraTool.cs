using UnityEngine;

public static class CameraTool
{
	/// <summary>
	/// Half the width the orthographic main camera sees, in world units.
	/// </summary>
	public static float OrthographicWidthSize()
	{
		return Camera.main.orthographicSize * Screen.width / Screen.height;
	}
}
