/*
 * Builds a random maze for the current Maze2Sage level. A fresh seed is drawn, and rows and
 * columns grow with the level up to the skin's limits, for example level 3 with minRows 5 and max
 * 7 gives min(8,7)=7 rows. The generated grid then goes to AdoptMaze, which collects cells that
 * qualify as turners and hands them to CheckTurners. Both methods cast App.app.sage with as, so
 * any other sage yields null and throws on first use.
 */
using UnityEngine;

public class LevelRandom {
    public static int seed = 3141592;
    
    public static void PrepareRandomLevel()
    {
        PrepareMazeGrid();
    }

    public static void PrepareMazeGrid()
    {
        Maze2Sage maze2Sage = App.app.sage as Maze2Sage;
        seed = Random.Range(0, 30000);
        int rows = Mathf.Min(maze2Sage.currentLevel + maze2Sage.mazeSkin.mazeParams.minRows, maze2Sage.mazeSkin.mazeParams.GetMaxRows());
        int cols = Mathf.Min(maze2Sage.currentLevel + maze2Sage.mazeSkin.mazeParams.minCols, maze2Sage.mazeSkin.mazeParams.maxCols);
        maze2Sage.grid = MazeGenerator.GenerateMaze(seed, cols, rows, false, Vector2.zero, maze2Sage.mazeSkin.mazeParams);
        AdoptMaze();

    }
    public static void AdoptMaze()
    {
        Maze2Sage maze2Sage = App.app.sage as Maze2Sage;
        foreach(MazeCell c in maze2Sage.grid.CellArray)
        {
            if(MazeTurner.is2ForCross(c))
                maze2Sage.grid.candidateTurners.Add(new MazeTurner(c));
        }
        maze2Sage.CheckTurners();
    }
}
