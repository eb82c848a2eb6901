using UnityEngine;

public static class ArenaBuilder
{
	/// <summary>
	/// Four walls along the inside of the box's area, in the box's local frame: an area of 600 x
	/// 800 with width 5 puts the top wall's centre at y = 397.5.
	/// </summary>
	public static void AddWalls(Box box, GameObject wallPrefab, float wallWidth)
	{
		float w = box.area.x;
		float h = box.area.y;
		Vector3 horizontal = new Vector3(w, wallWidth, 1);
		Vector3 vertical = new Vector3(wallWidth, h, 1);
		Fxy.CreateLine(wallPrefab, box.name, new Vector3(0, (h - wallWidth) / 2), horizontal, box.name + "WallTop");
		Fxy.CreateLine(wallPrefab, box.name, new Vector3(0, (wallWidth - h) / 2), horizontal, box.name + "WallBottom");
		Fxy.CreateLine(wallPrefab, box.name, new Vector3((wallWidth - w) / 2, 0), vertical, box.name + "WallLeft");
		Fxy.CreateLine(wallPrefab, box.name, new Vector3((w - wallWidth) / 2, 0), vertical, box.name + "WallRight");
	}
}
