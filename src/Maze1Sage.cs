/*
 * Runs the first maze game. Each round regenerates a grid whose size grows with the level, draws
 * its walls, and lets every Starter place its actors on it. A round ends when no Bonus is left,
 * and a level always counts as passed. ThrowInSprite reuses an emitter object to animate a sprite
 * into the actors layer.
 */
using UnityEngine;

public class Maze1Sage : Sage
{
    public MazeSkin mazeSkin;
    public MazeGrid grid;
    /// <summary>
    /// Overwritten with a new random value at every PrepareMazeGrid, so the initial value only
    /// lasts until the first round.
    /// </summary>
    public int seed = 3141592;

	public override bool LevelSuccessed()
	{
		return true;
	}
	public override bool IsRoundCompleted()
	{
		return Bonus.BonusesCount() <= 0;
	}
    public override int LevelsCount ()
    {
		return 2000;
    }
    /// <summary>
    /// App.Init and the sprite reload run before the grid is built, so the Starters called later
    /// see an initialised app.
    /// </summary>
    public override void CreateRoundPieces(int level) {
        SetWorkAreaYPositionBasedIfBannerExists();
		App.Init();
		sageEmitters.general.ensureReloadSprites();
        PrepareMazeGrid(level);
    }
    

    /// <summary>
    /// Size example: level 2 with minCols 4 and maxCols 10 gives min(6,10)=6 columns.
    /// </summary>
    public void PrepareMazeGrid(int level)
    {
        seed = Random.Range(0, 30000);
        int rows = Mathf.Min(level + mazeSkin.mazeParams.minRows, mazeSkin.mazeParams.GetMaxRows());
        int cols = Mathf.Min(level + mazeSkin.mazeParams.minCols, mazeSkin.mazeParams.maxCols);
        grid = MazeGenerator.GenerateMaze(seed, cols, rows, false, Vector2.zero, mazeSkin.mazeParams);
        CreateWalls("walls");
        AddMazeActors();
    }
    public void AddMazeActors()
    {
        // Inactive Starters are included, so a disabled starter object still gets the new grid.
        foreach(Starter s in App.app.rootGo.GetComponentsInChildren<Starter>(true))
        {
            s.OnLevelStarted(grid);
        }
    }
    /// <summary>
    /// Every cell draws its right and top walls. Bottom walls are drawn only on row 0 and left
    /// walls only on column 0, so a wall shared by two cells is drawn once. Each piece spans
    /// corridor plus wall so corners overlap: with corridor 20 and wall 4 the offset is 10 and a
    /// horizontal piece is 24 by 4.
    /// </summary>
    public void CreateWalls(string parentName) {
        float halfCorridor = mazeSkin.mazeParams.corridorSize / 2;
        Vector3 deltaX = new Vector3(halfCorridor, 0, 0);
        Vector3 deltaY = new Vector3(0, halfCorridor, 0);
        Vector3 extentsH = new Vector3(mazeSkin.mazeParams.corridorSize + mazeSkin.mazeParams.wallSize, mazeSkin.mazeParams.wallSize, 1);
        Vector3 extentsV = new Vector3(mazeSkin.mazeParams.wallSize, mazeSkin.mazeParams.corridorSize + mazeSkin.mazeParams.wallSize, 1);
		foreach (MazeCell cell in grid.CellArray)
        {
            Vector3 pos = cell.cellPos();
            // Names read like "[2,0]" followed by E, N, S or W for the side.
            string name = "[" + cell.Location.x + "," + cell.Location.y + "]";
            if (cell.IsWallRight())
            {
                Fxy.CreateLine(mazeSkin.wallGo, parentName, pos + deltaX, extentsV, name + 'E');
            }
            if (cell.IsWallUp())
            {
                Fxy.CreateLine(mazeSkin.wallGo, parentName, pos + deltaY, extentsH, name + 'N');
            }
            if (cell.IsWallDown())
            {
				if(cell.Location.y == 0)
					Fxy.CreateLine(mazeSkin.wallGo, parentName, pos - deltaY, extentsH, name + 'S');
            }
            if (cell.IsWallLeft())
            {
				if(cell.Location.x == 0)
                	Fxy.CreateLine(mazeSkin.wallGo, parentName, pos - deltaX, extentsV, name + 'W');
            }
        }
    }

    /// <summary>
    /// The object is reparented to "actors" before its local position is set, so localPosition is
    /// relative to that layer.
    /// </summary>
    public void ThrowInSprite(Vector3 localPosition, Sprite sprite)
    {
        EmittedGo go = sageEmitters.general.GetOne();
        go.gameObject.transform.parent = GameObject.Find("actors").transform;
        go.gameObject.transform.localPosition = localPosition;
        Go.SetZ(go.gameObject, go.transform.position.z);
        go.GetComponent<SpriteRenderer>().sprite = sprite;
        Fxy.ThrowIn(go.gameObject);
    }
}

/// <summary>
/// Serializable so Unity can store it as an inspector field holding the maze prefabs and
/// parameters.
/// </summary>
[System.Serializable]
public class Maze1Skin
{
    public GameObject wallGo;
    public GameObject hero;
    public GameObject endPoint;
    public GameObject extraTime;
    public GameObject bomb;
    public MazeSkinMazeParams mazeParams;
}
