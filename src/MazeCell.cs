using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One maze cell: its exits, its four neighbours (the grid wraps) and what the generator and the
/// enemies note on it. North/up is y + 1, east/right is x + 1.
/// </summary>
public class MazeCell
{
    public GridLocation Location;
    public MazeGrid grid;
    public int Index;
    public MazeCell up, down, left, right;
    public bool Flagged;
    public int CrawlDistance;
    public MazeCellExits Exits;
    public bool IsDeadEnd;
    public bool IsStartCell;
    public float NormalizedDistance;
    public float enemyTime;
    // A closed side that belongs to a turner: the turner draws and switches it, so it is no wall.
    public bool isTurnerUp, isTurnerDown, isTurnerLeft, isTurnerRight;

    public bool ExitUp { get { return Has(MazeCellExits.North); } set { Set(MazeCellExits.North, value); } }
    public bool ExitDown { get { return Has(MazeCellExits.South); } set { Set(MazeCellExits.South, value); } }
    public bool ExitLeft { get { return Has(MazeCellExits.West); } set { Set(MazeCellExits.West, value); } }
    public bool ExitRight { get { return Has(MazeCellExits.East); } set { Set(MazeCellExits.East, value); } }

    public int NumberOfExits
    {
        get { return (ExitUp ? 1 : 0) + (ExitDown ? 1 : 0) + (ExitLeft ? 1 : 0) + (ExitRight ? 1 : 0); }
    }

    bool Has(MazeCellExits exit)
    {
        return (Exits & exit) == exit;
    }

    void Set(MazeCellExits exit, bool open)
    {
        Exits = open ? Exits | exit : Exits & ~exit;
    }

    /// <summary>
    /// Centre of the cell in the maze's local frame, the maze being centred on zero (the inverse
    /// of MazeGrid.localPosToMazeCell).
    /// </summary>
    public Vector3 cellPos()
    {
        return new Vector3(VectorUtil.GetXForCentralAlignment(Location.x, grid.Cols, grid.corridorSize),
                           VectorUtil.GetXForCentralAlignment(Location.y, grid.Rows, grid.corridorSize), 0);
    }

    public bool IsWallUp() { return !ExitUp && !isTurnerUp; }
    public bool IsWallDown() { return !ExitDown && !isTurnerDown; }
    public bool IsWallLeft() { return !ExitLeft && !isTurnerLeft; }
    public bool IsWallRight() { return !ExitRight && !isTurnerRight; }

    // Opening a wall opens it from both sides.
    public void CrashUpWall() { ExitUp = true; up.ExitDown = true; }
    public void CrashDownWall() { ExitDown = true; down.ExitUp = true; }
    public void CrashLeftWall() { ExitLeft = true; left.ExitRight = true; }
    public void CrashRightWall() { ExitRight = true; right.ExitLeft = true; }

    /// <summary>
    /// The neighbour along the main axis of dir, or null when a wall (or a turner) closes that side.
    /// </summary>
    MazeCell Step(Vector3 dir)
    {
        if (Mathf.Abs(dir.x) > Mathf.Abs(dir.y))
            return dir.x > 0 ? (ExitRight ? right : null) : (ExitLeft ? left : null);
        if (dir.y > 0)
            return ExitUp ? up : null;
        if (dir.y < 0)
            return ExitDown ? down : null;
        return null;
    }

    /// <summary>
    /// The last cell reachable straight along dir; this cell when the way is closed. A fully open
    /// wrapped row stops before coming back here.
    /// </summary>
    public MazeCell RaycastCell(Vector3 dir)
    {
        MazeCell cell = this;
        for (MazeCell next = Step(dir); next != null && next != this; next = next.Step(dir))
            cell = next;
        return cell;
    }

    /// <summary>
    /// Where a walker heading along dir goes next without turning back: straight on if it can (a
    /// smarter one instead takes the least recently visited way), else a random open way, and back
    /// to previous only from a dead end.
    /// </summary>
    public MazeCell GetNextCell(Vector3 dir, MazeCell previous, bool smarter)
    {
        MazeCell ahead = Step(dir);
        if (!smarter && ahead != null && ahead != previous)
            return ahead;
        List<MazeCell> ways = new List<MazeCell>();
        foreach (Vector3 d in new Vector3[] { Vector3.up, Vector3.down, Vector3.left, Vector3.right })
        {
            MazeCell c = Step(d);
            if (c != null && c != previous)
                ways.Add(c);
        }
        if (ways.Count == 0)
            return previous;
        return smarter ? Oldest(ways) : ways[Random.Range(0, ways.Count)];
    }

    /// <summary>
    /// The cell with the smallest enemyTime, i.e. visited longest ago; null entries are skipped.
    /// </summary>
    public static MazeCell Oldest(List<MazeCell> cells)
    {
        MazeCell oldest = null;
        foreach (MazeCell c in cells)
        {
            if (c != null && (oldest == null || c.enemyTime < oldest.enemyTime))
                oldest = c;
        }
        return oldest;
    }

    public override string ToString()
    {
        return "[" + Location.x + "," + Location.y + "]";
    }
}
