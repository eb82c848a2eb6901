/*
 * Serializable skin settings: wall prefabs plus maze size and spacing limits. The row cap depends
 * on a version check.
 */
using UnityEngine;

[System.Serializable]
public class MazeSkin {
    public GameObject wallGo;
    public GameObject removedWallGo;

    public MazeSkinMazeParams mazeParams;
}

[System.Serializable]
public class MazeSkinMazeParams {
    public int minRows = 6;
    public int maxRowsDemo = 8;
    public int maxRowsFullVersion = 10;
    public int minCols = 6;
    public int maxCols = 15;
    public float wallSize = 5;
    public float corridorSize = 60f;

    /// <summary>
    /// Returns maxRowsFullVersion when App.FastCheckFullVersion() is true, otherwise maxRowsDemo
    /// (10 or 8 by default).
    /// </summary>
    public int GetMaxRows () {
        if(App.FastCheckFullVersion()) {
            return maxRowsFullVersion;
        }
        return maxRowsDemo;
    }
}
