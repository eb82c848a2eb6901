using UnityEngine;

/// <summary>
/// Places objects in grid cells centred on their parent; row 0 is the top row.
/// </summary>
public static class TableLayoutManager
{
	/// <summary>
	/// Cell ord of a grid.x by grid.y grid spread over areaX by areaY, at local z.
	/// </summary>
	public static void SetPosition(GameObject go, int ord, Vector3 grid, float areaX, float areaY, float z)
	{
		Vector3 p = GetPosition(ord, (int)grid.x, (int)grid.y, areaX, areaY, 0, 0);
		go.transform.localPosition = new Vector3(p.x, p.y, z);
	}

	public static void SetPosition(GameObject go, int col, int row, int cols, int rows, float cell)
	{
		SetPosition2(go, col, row, cols, rows, cell, cell);
	}

	public static void SetPosition2(GameObject go, int col, int row, int cols, int rows, float w, float h)
	{
		Go.SetLocalXY(go, VectorUtil.GetXForCentralAlignment(col, cols, w), -VectorUtil.GetXForCentralAlignment(row, rows, h));
	}

	/// <summary>
	/// The old argument order, row before col.
	/// </summary>
	public static void SetPosition_Deprecated(GameObject go, int row, int col, int cols, int rows, float cell)
	{
		SetPosition(go, col, row, cols, rows, cell);
	}

	/// <summary>
	/// Centre of cell ord (filled row by row) of a cols by rows grid spread over w by h around
	/// (x, y).
	/// </summary>
	public static Vector3 GetPosition(int ord, int cols, int rows, float w, float h, float x, float y)
	{
		return new Vector3(x + VectorUtil.GetXForCentralAlignment(ord % cols, cols, w / cols),
			y - VectorUtil.GetXForCentralAlignment(ord / cols, rows, h / rows), 0);
	}
}
