using UnityEngine;

/// <summary>
/// Puts count copies of prefab on free maze cells when a level starts (count 0 fills every free
/// cell, e.g. with dots). Each used cell leaves the free list.
/// </summary>
public class GridStarter : Starter {
	public enum InitCellWay { random, farest, nearest }

	public GameObject prefab;
	public int count;
	public InitCellWay initCellWay;

	public override void OnLevelStarted (MazeGrid grid)
	{
		for (int i = 0; (count <= 0 || i < count) && grid.freeCells.Count > 0; i++)
			App.app.sage.AddRoundActor(prefab.name + i, prefab, GetCell(grid, initCellWay).cellPos());
	}

	/// <summary>
	/// farest/nearest go by crawl distance from the maze start; random takes the next cell of the
	/// shuffled free list.
	/// </summary>
	public static MazeCell GetCell (MazeGrid grid, InitCellWay way)
	{
		MazeCell cell = way == InitCellWay.farest ? grid.FarestFreeCell()
			: way == InitCellWay.nearest ? grid.NearestFreeCell() : grid.RandomCell(false);
		grid.freeCells.Remove(cell);
		return cell;
	}
}
