/*
 * Draws editor gizmos for the maze cells handed to AddCell, placing each cell's grid location on
 * the world X–Z plane at one unit per cell. For each cell it marks the start cell green or a dead
 * end red, outlines the cell in a blue that scales with its normalized distance, and draws a cyan
 * wall on every side that has no exit.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugMazeCells : MonoBehaviour
{
    private List<MazeCell> Cells = new List<MazeCell>();

    public void AddCell(MazeCell cell)
    {
        Cells.Add(cell);
    }

    void OnDrawGizmos()
    {
        Vector3 halfSize = new Vector3(0.5f, 0.2f, 0.5f);
        Vector3 deadEndMarkerSize = new Vector3(0.45f, 0.15f, 0.45f);
        foreach (MazeCell cell in Cells)
        {
            // Grid y becomes world z, so a cell at (3, 2) is centred at (3, 0, 2) with its corners
            // half a unit away on each axis.
            Vector3 cubeCenter = new Vector3(cell.Location.x, 0, cell.Location.y);
            Vector3 leftBottom = new Vector3(cubeCenter.x - 0.5f, 0, cubeCenter.z - 0.5f);
            Vector3 rightBottom = new Vector3(cubeCenter.x + 0.5f, 0, cubeCenter.z - 0.5f);
            Vector3 leftTop = new Vector3(cubeCenter.x - 0.5f, 0, cubeCenter.z + 0.5f);
            Vector3 rightTop = new Vector3(cubeCenter.x + 0.5f, 0, cubeCenter.z + 0.5f);

            // The start marker wins, so a start cell that is also a dead end shows only green.
            if (cell.IsStartCell)
            {
                Gizmos.color = Color.green;
                Gizmos.DrawCube(cubeCenter, deadEndMarkerSize);
            }
            else if (cell.IsDeadEnd)
            {
                Gizmos.color = Color.red;
                Gizmos.DrawCube(cubeCenter, deadEndMarkerSize);
            }

            Gizmos.color = new Color(0, 0, cell.NormalizedDistance, 1);
            Gizmos.DrawWireCube(cubeCenter, halfSize);

            Gizmos.color = Color.cyan;
            // A missing ExitUp draws the lower-z edge and a missing ExitDown draws the upper-z
            // edge.
            if (!cell.ExitUp)
                Gizmos.DrawLine(leftBottom, rightBottom);
            if (!cell.ExitDown)
                Gizmos.DrawLine(leftTop, rightTop);
            if (!cell.ExitRight)
                Gizmos.DrawLine(rightBottom, rightTop);
            if (!cell.ExitLeft)
                Gizmos.DrawLine(leftBottom, leftTop);
        }
    }
}
