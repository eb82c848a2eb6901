/*
 * Models a rectangular maze of cells whose edges wrap around, so every cell has four neighbours.
 * The constructor creates each cell with its location, index and an initial enemy time, links up,
 * down, left and right neighbours, and shuffles the free-cell list. Other code removes cells from
 * freeCells as it places things, and the nearest, farthest and random lookups read that list.
 * localPosToMazeCell converts a hero position, centred on the maze, back to a cell.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public struct GridLocation
{
    public int x;
    public int y;

    public GridLocation(int px, int py)
    {
        x = px;
        y = py;
    }
}

public class MazeGrid
{
    private int m_width;
    private int m_height;

    public int maxCrawlDistance;

    public MazeCell[] CellArray;
    /// <summary>
    /// Shuffled once at construction, so picks that scan it in order behave randomly.
    /// </summary>
    public IList<MazeCell> freeCells;
    public IList<MazeTurner> candidateTurners;
    public IList<MazeTurner> turners;

    public float corridorSize;
    public float wallSize;

    public MazeGrid(int cols, int rows, float corridorSize, float wallSize)
    {
        Cols = cols;
        Rows = rows;
        this.corridorSize = corridorSize;
        this.wallSize = wallSize;

        CellArray = new MazeCell[cols * rows];
        freeCells = new List<MazeCell>();
        candidateTurners = new List<MazeTurner>();
        turners = new List<MazeTurner>();

        InitializeGrid();
    }

    /// <summary>
    /// The index lands in the top row (y = Rows − 1): with Cols = 11 it is column 5, with Cols = 10
    /// column 4.
    /// </summary>
    public MazeCell MiddleUpCell()
    {
        return CellArray[Cols * Rows - Cols / 2 - 1];
    }

    public MazeCell MiddleDownCell()
    {
        // Bottom row at column Cols / 2, so Cols = 10 gives column 5.
        return CellArray[Cols / 2];
    }

    /// <summary>
    /// Requires at least one free cell, since it starts from freeCells[0]; the strict comparison
    /// keeps the first cell in shuffled order when distances tie.
    /// </summary>
    public MazeCell FarestFreeCell()
    {
        MazeCell result = freeCells[0];
        int dist = result.CrawlDistance;
        foreach (MazeCell cell in freeCells)
        {
            if (cell.CrawlDistance > dist)
            {
                dist = cell.CrawlDistance;
                result = cell;
            }
        }

        return result;
    }

    public MazeCell NearestFreeCell()
    {
        MazeCell result = freeCells[0];
        int dist = result.CrawlDistance;
        foreach (MazeCell cell in freeCells)
        {
            if (cell.CrawlDistance < dist)
            {
                dist = cell.CrawlDistance;
                result = cell;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the first free cell in shuffled order, or the first dead end when deadOnly is set,
    /// and null when none match.
    /// </summary>
    public MazeCell RandomCell(bool deadOnly)
    {
        foreach (MazeCell cell in freeCells)
        {
            if (cell.IsDeadEnd || !deadOnly)
            {
                return cell;
            }
        }
        return null;
    }

    public Vector3 halfOfMaze()
    {
        return new Vector3(Cols / 2f * corridorSize, Rows / 2f * corridorSize, 0);
    }

    /// <summary>
    /// Shifts the position by half the maze so the centre maps to the middle, snaps it with
    /// Autoalignment using step 60 and odd-count flags, then truncates by corridor size: with Cols
    /// = 10 and corridorSize 60, an aligned x of 330 gives column 5.
    /// </summary>
    public MazeCell localPosToMazeCell(Vector3 pos)
    {
        var isUneven = Cols % 2 == 1;
        var isUnevenY = Rows % 2 == 1;

        var aligned = Autoalignment.Aligned(pos + halfOfMaze(), 60, isUneven, 60, isUnevenY);
        int col = (int)(aligned.x / corridorSize);
        int row = (int)(aligned.y / corridorSize);
        return GetCellAt(col, row);
    }

    public int Cols
    {
        get
        {
            return m_width;
        }
        private set
        {
            m_width = value;
        }
    }

    public int Rows
    {
        get
        {
            return m_height;
        }
        private set
        {
            m_height = value;
        }
    }

    public int Area
    {
        get
        {
            return Cols * Rows;
        }
    }

    private void InitializeGrid()
    {
        for (var x = 0; x < Cols; x++)
        {
            for (var y = 0; y < Rows; y++)
            {
                int cellIndex = GridToCellIndex(x, y);
                MazeCell newCell = new MazeCell();
                newCell.Location = new GridLocation(x, y);
                newCell.grid = this;
                newCell.Index = cellIndex;
                // Starting every cell at the construction time gives all cells the same age until
                // an enemy visits one.
                newCell.enemyTime = Time.time;
                CellArray[cellIndex] = newCell;

                freeCells.Add(newCell);
            }
        }

        //building linked cells network
        for (var x = 0; x < Cols; x++)
        {
            // Linking runs in a second pass because neighbours must already exist; GetCellAt
            // wraps, so cells on an edge link to the opposite edge.
            for (var y = 0; y < Rows; y++)
            {
                var cell = CellArray[GridToCellIndex(x, y)];
                cell.up = GetCellAt(x, y + 1);
                cell.down = GetCellAt(x, y - 1);
                cell.right = GetCellAt(x + 1, y);
                cell.left = GetCellAt(x - 1, y);
            }
        }

        Randomizer.ShuffleList(ref freeCells);
    }

    public MazeCell GetCellAt(int x, int y)
    {
        return CellArray[GridToCellIndex(x, y)];
    }

    public MazeCell GetCellAt(GridLocation location)
    {
        return CellArray[GridToCellIndex(location.x, location.y)];
    }

    /// <summary>
    /// Wraps both coordinates into range before flattening, so x = −1 with Cols = 10 becomes 9; the
    /// index is x + y × Cols.
    /// </summary>
    private int GridToCellIndex(int x, int y)
    {
        x = ((x % Cols) + Cols) % Cols;
        y = ((y % Rows) + Rows) % Rows;

        return x + (y * Cols);
    }

    /// <summary>
    /// Makes sure the coordinates are inside the grid bounds
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public GridLocation WrapCoordinates(int x, int y)
    {
        // Adding the size before the second modulo turns C#'s negative remainders into positive
        // ones.
        x = ((x % Cols) + Cols) % Cols;
        y = ((y % Rows) + Rows) % Rows;

        return new GridLocation(x, y);
    }
}
