using UnityEngine;

/// <summary>
/// Snaps positions to a grid of cells.
/// </summary>
public class Autoalignment : MonoBehaviour
{
	/// <summary>
	/// Each axis goes to the cell of that size holding it: to the cell's centre when uneven (59
	/// with size 60 gives 30), else to its start (59 gives 0). z is kept when sizeZ is 0.
	/// </summary>
	public static Vector3 Aligned(Vector3 pos, float sizeX, bool unevenX, float sizeY, bool unevenY, bool unevenZ = false, float sizeZ = 0)
	{
		return new Vector3(Snap(pos.x, sizeX, unevenX), Snap(pos.y, sizeY, unevenY), sizeZ > 0 ? Snap(pos.z, sizeZ, unevenZ) : pos.z);
	}

	private static float Snap(float v, float size, bool uneven)
	{
		return Mathf.Floor(v / size) * size + (uneven ? size / 2 : 0);
	}
}
