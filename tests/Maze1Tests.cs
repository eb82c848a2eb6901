// Maze 1: a generated maze walked by dragging the hero.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the maze1 scene. A breadth-first search over open exits steers the hero cell by cell to
/// the end point, then the test checks the bonus points, the next round and a wider maze.
/// </summary>
public class Maze1Tests
{
    /// <summary>
    /// Yields the neighbour behind each open exit, in the order up, down, left, right.
    /// </summary>
    public static IEnumerable<MazeCell> Ways(MazeCell c)
    {
        if (c.ExitUp) yield return c.up;
        if (c.ExitDown) yield return c.down;
        if (c.ExitLeft) yield return c.left;
        if (c.ExitRight) yield return c.right;
    }

    /// <summary>The first cell on the shortest way from a cell to the nearest goal, around the blocked cells; null if none.</summary>
    public static MazeCell Step(MazeCell from, Func<MazeCell, bool> goal, ICollection<MazeCell> blocked = null, Func<MazeCell, IEnumerable<MazeCell>> ways = null)
    {
        // came maps each reached cell to the cell it was reached from. The start maps to itself,
        // which stops the walk back.
        var came = new Dictionary<MazeCell, MazeCell> { [from] = from };
        var queue = new Queue<MazeCell>(new[] { from });
        while (queue.Count > 0)
        {
            MazeCell c = queue.Dequeue();
            if (goal(c))
            {
                while (came[c] != from) c = came[c];
                return c;
            }
            foreach (MazeCell n in (ways ?? Ways)(c))
                if ((blocked == null || !blocked.Contains(n)) && came.TryAdd(n, c)) queue.Enqueue(n);
        }
        return null;
    }

    /// <summary>Drags the hero a cell's length from where it stands, along d.</summary>
    public static void Drag(Session s, GameObject hero, Vector3 d)
    {
        // The target is the hero's world position plus d; only x and y are sent.
        Vector3 p = hero.transform.position + d;
        s.Do(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2}", hero.name, p.x, p.y));
    }

    [Fact]
    public void TheHeroWalksTheCorridorsCollectsTheBonusesAndABiggerMazeFollows()
    {
        var s = new Session("maze1");
        s.Do("tap play");
        MazeGrid grid = Session.One<Maze1Sage>().grid;
        Assert.Equal(6, grid.Cols);
        GameObject hero = GameObject.Find("hero0"), end = GameObject.Find("endPoint0");
        var bonuses = UnityEngine.Object.FindObjectsOfType<Bonus>().ToList();
        Assert.Equal(4, bonuses.Count);
        MazeCell start = grid.localPosToMazeCell(hero.transform.localPosition);
        var sides = new[] { (dir: Vector3.up, open: start.ExitUp), (dir: Vector3.down, open: start.ExitDown), (dir: Vector3.left, open: start.ExitLeft), (dir: Vector3.right, open: start.ExitRight) };
        // Dragging toward a closed side leaves the hero on its start cell.
        Drag(s, hero, sides.First(side => !side.open).dir * 60);
        Assert.Equal(start.cellPos(), hero.transform.localPosition);

        // The loop runs until the end point is destroyed, which makes it false, or for at most 300
        // steps.
        for (int i = 0; i < 300 && end; i++)
        {
            MazeCell at = grid.localPosToMazeCell(hero.transform.localPosition);
            Drag(s, hero, Step(at, c => c == grid.localPosToMazeCell(end.transform.localPosition)).cellPos() - at.cellPos());
        }
        Assert.False(end);
        // Eaten bonuses are destroyed and so test false; their points are summed.
        float points = bonuses.Where(b => !b).Sum(b => b.points);
        s.Do("wait 3");
        Assert.Equal(points, App.app.points.value);
        Assert.Equal(1, App.app.round.Int());
        // The next maze is one column wider.
        Assert.Equal(7, Session.One<Maze1Sage>().grid.Cols);
        Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<Bonus>().Length);
    }
}
