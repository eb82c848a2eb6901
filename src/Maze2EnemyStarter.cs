/*
 * Builds the level's enemy prefab list and spawns those enemies at the grid's middle-up cell.
 * OnLevelStarted calls PrepareData, removes the spawn cell from the free cells and gives each
 * enemy a staggered sleeping delay; PrelevelSprites shows inert copies of the same list, and
 * RecreateAllEnemies resets every live enemy with increasing delays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Maze2EnemyStarter : Starter
{
    public IList<GameObject> enemies;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Level 1 gets white and green, levels 2 to 5 add yellow, and higher levels get white, green,
    /// yellow and red plus a second white, five enemies in all.
    /// </summary>
    public void PrepareData()
    {
        var sage = App.app.sage as Maze2Sage;

        // The list is reused across levels, so it is cleared rather than appended to.
        if (enemies == null)
            enemies = new List<GameObject>();
        else
        {
            enemies.Clear();
        }

        if (sage.LevelOrd() == 1)
        {
            enemies.Add(sage.maze2skin.enemyWhite);
            enemies.Add(sage.maze2skin.enemyGreen);
        }
        else if (sage.LevelOrd() <= 5)
        {
            enemies.Add(sage.maze2skin.enemyWhite);
            enemies.Add(sage.maze2skin.enemyGreen);
            enemies.Add(sage.maze2skin.enemyYellow);
        }
        else
        {
            enemies.Add(sage.maze2skin.enemyWhite);
            enemies.Add(sage.maze2skin.enemyGreen);
            enemies.Add(sage.maze2skin.enemyYellow);
            enemies.Add(sage.maze2skin.enemyRed);
            if (App.app.sage.LevelOrd() > 5)
            {
                enemies.Add(sage.maze2skin.enemyWhite);
            }
            else if (App.app.sage.LevelOrd() > 10)
            {
                enemies.Add(sage.maze2skin.enemyYellow);
            }
            else if (App.app.sage.LevelOrd() > 15)
            {
                enemies.Add(sage.maze2skin.enemyGreen);
            }
            else if (App.app.sage.LevelOrd() > 20)
            {
                enemies.Add(sage.maze2skin.enemyRed);
            }
        }
    }

    /// <summary>
    /// Uses the enemies list filled by PrepareData; an empty prelevelParentName falls back to the
    /// base behaviour.
    /// </summary>
    public override IList<GameObject> PrelevelSprites()
    {
        if (prelevelParentName == string.Empty)
        {
            return base.PrelevelSprites();
        }

        List<GameObject> result = new List<GameObject>();
        foreach (var enemy in enemies)
        {
            GameObject go = Fxy.AddToArena(SageGo.LiveLevel.Round, enemy, enemy.name, Vector3.zero, prelevelParentName);

            // The copies are for display only, so the enemy and bonus behaviours are stripped to
            // keep them from moving or being collected.
            Go.Destroy(go.GetComponent<Maze2Enemy1>());
            Go.Destroy(go.GetComponent<Bonus>());
            result.Add(go);
        }

        return result;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Order starts at 1, so the first enemy found waits one delay unit, the second two, and so on.
    /// </summary>
    public static void RecreateAllEnemies()
    {
        int ord = 0;
        var enemies = App.app.rootGo.GetComponentsInChildren<Maze2Enemy1>();
        foreach (var enemy in enemies)
        {
            enemy.RecreatePosition(++ord);
        }
    }


    public override void OnLevelStarted(MazeGrid grid)
    {
        PrepareData();

        Maze2Sage sage = App.app.sage as Maze2Sage;

        // Removing the spawn cell from freeCells keeps other placements that draw from the free
        // cells off it.
        sage.grid.freeCells.Remove(sage.grid.MiddleUpCell());
        int ord = 0;
        foreach (var enemy in enemies)
        {
            ord++;
            MazeCell cell = sage.grid.MiddleUpCell();
            GameObject go = sage.AddRoundActor("enemy" + ord, enemy, cell.cellPos());

            Maze2Enemy1 me = go.GetComponent<Maze2Enemy1>();
            // Enemy number n sleeps n times the level's base delay, so enemies leave the nest one
            // after another.
            me.sleepingTime = Maze2Enemy1.GetSleepingTimeForEnemy(ord);
        }
    }
}
