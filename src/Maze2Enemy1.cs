/*
 * Drives one maze enemy from a sleeping start through cell-by-cell movement. Update counts
 * sleepingTime down while the game is in progress; at zero GoEnemy picks the first cell, and
 * PushToCell then retargets a single shared Tweeny whose arrival callback, OnArrival, pushes on to
 * the next cell in the same direction. currentCell and previousCell are shared by every step and
 * feed MazeCell.GetNextCell. Collecting a negative-energy bonus, or RecreatePosition, sends the
 * enemy back to the grid's middle-up cell with a new delay, while GoToCage stops the tween and
 * moves the enemy into the cage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class Maze2Enemy1 : MonoBehaviour
{
    public Maze2EnemySprites sprites;
    public bool inCage;

    public enum Kind { white, green, yellow, red };

    public Kind kind;

    public float oneCellSpeed = 0.006f;

    public MazeCell currentCell;
    public MazeCell previousCell;
    /// <summary>
    /// Unit direction of the last push, computed in PushToCell and reused by OnArrival to keep
    /// going straight.
    /// </summary>
    private Vector3 currentDir;

    /// <summary>
    /// Created once on the first push and retargeted afterwards; a destroyed Tweeny compares equal
    /// to null under Unity's object equality, so the next push builds a fresh one.
    /// </summary>
    private Tweeny tweeny;

    public bool ab;

    /// <summary>
    /// Seconds left before the enemy starts; Update only counts down positive values, so the enemy
    /// starts moving only when the countdown crosses zero.
    /// </summary>
    public float sleepingTime;

    public bool faster;
    public bool smarter;

    public void RecreatePosition(int enemyOrdForDelay)
    {
        if (inCage)
        {
            return;
        }
        // Restarting the countdown re-arms Update so GoEnemy runs again after the delay.
        sleepingTime = GetSleepingTimeForEnemy(enemyOrdForDelay);
        Destroy(GetComponent<Tweeny>());
        currentCell = (App.app.sage as Maze2Sage).grid.MiddleUpCell();
        previousCell = null;
        Go.SetLocalXY(gameObject, (App.app.sage as Maze2Sage).grid.MiddleUpCell().cellPos());
        var bonus = GameObject.Find("superbonus");
        Go.DestroyGameObject(bonus);
    }

    /// <summary>
    /// Base delay is 5, 4 or 3 seconds on levels 1 to 3 and 2 seconds after that, scaled by the
    /// enemy's order: on level 1 the second enemy waits 5 × 2 = 10 seconds.
    /// </summary>
    public static float GetSleepingTimeForEnemy(int enemyOrdForDelay)
    {
        float sleepingTime = 2f;
        if (App.app.sage.LevelOrd() == 1) { sleepingTime = 5f; }
        if (App.app.sage.LevelOrd() == 2) { sleepingTime = 4f; }
        if (App.app.sage.LevelOrd() == 3) { sleepingTime = 3f; }

        return sleepingTime * enemyOrdForDelay;
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (App.app.state != App.State.GameInProgress)
            return;

        var otherEnemy = other.gameObject.GetComponent<Maze2Enemy1>();
        if (otherEnemy != null)
            return;

        var bonus = other.gameObject.GetComponent<Bonus>();
        if (bonus == null)
            return;

        // Only bonuses with negative energy affect enemies: the bonus is hidden, its sound plays
        // and this enemy restarts from the middle-up cell.
        if (bonus.energy < 0)
        {
            bonus.gameObject.SetActive(false);
            App.app.audio.PlayOneShot(bonus.collectedSound);
            RecreatePosition(1);
        }
    }

    /// <summary>
    /// Setting inCage first makes OnArrival, RecreatePosition and Update ignore the enemy, and
    /// disabling the collider stops further triggers during the one-second tween.
    /// </summary>
    public void GoToCage()
    {
        if (inCage)
        {
            return;
        }

        Destroy(GetComponent<Tweeny>());
        inCage = true;
        Go.SetCollidorEnable(gameObject, false);
        Go.SetParentGameObject(gameObject, "infoCage");
        float time = 1;
        var tween = Fxy.MoveGlobal(gameObject, GameObject.Find("infoCage").transform.position, time);
        tween.fxForceState = true;
        tween.withRotateTricks = 2;
        tween.appStatus = App.State.GameFxTransition;
    }

    /// <summary>
    /// Levels up to 10 use ratio 1; from level 11 the ratio is 1 + (level − 1) / 20, so level 11
    /// gives 1.5 and level 21 gives 2.
    /// </summary>
    public float GetEnemySpeedRatio(float levelOrd)
    {
        if (levelOrd <= 10f)
            return 1;

        return 1f + (levelOrd - 1) / 20;
    }

    public void GoEnemy()
    {
        // The faster flag and a larger ratio both shrink the value passed to the tween: on level
        // 21 a normal enemy gets 0.01 / 2 = 0.005.
        if (faster)
            oneCellSpeed = 0.007f / GetEnemySpeedRatio(App.app.sage.LevelOrd());
        else
            oneCellSpeed = 0.01f / GetEnemySpeedRatio(App.app.sage.LevelOrd());

        if (currentCell == null)
        {
            currentCell = (App.app.sage as Maze2Sage).grid.MiddleUpCell();
        }

        List<MazeCell> dirs = new List<MazeCell>();
        // Each direction is asked for a candidate cell with the previous cell and the smarter
        // flag, and MazeCell.Oldest chooses among the four.
        dirs.Add(currentCell.GetNextCell(Vector3.left, previousCell, smarter));
        dirs.Add(currentCell.GetNextCell(Vector3.right, previousCell, smarter));
        dirs.Add(currentCell.GetNextCell(Vector3.up, previousCell, smarter));
        dirs.Add(currentCell.GetNextCell(Vector3.down, previousCell, smarter));

        MazeCell oldestCell = MazeCell.Oldest(dirs);
        Go.SetCollidorEnable(gameObject, true);
        PushToCell(oldestCell);

        // Each enemy that leaves the nest checks whether it was the last one waiting.
        CheckSuperbonus();
    }

    /// <summary>
    /// GetComponentsInChildren skips inactive objects by default, so only active enemies under the
    /// root are counted.
    /// </summary>
    public static int WaitingEnemiesCount()
    {
        var enemies = App.app.rootGo.GetComponentsInChildren<Maze2Enemy1>();
        var count = 0;
        foreach (var enemy in enemies)
        {
            if (enemy.IsWaitingInNest())
            {
                count++;
            }
        }
        return count;
    }

    public void CheckSuperbonus()
    {
        if (WaitingEnemiesCount() == 0)
        {
            (App.app.sage as Maze2Sage).AddSuperbonus();
        }
    }

    public void SetNextCell(MazeCell next)
    {
        previousCell = currentCell;
        currentCell = next;
    }

    /// <summary>
    /// Stamps the target cell with the current time before moving, so cells recently taken by an
    /// enemy carry a newer enemyTime.
    /// </summary>
    public void PushToCell(MazeCell cell)
    {
        if (cell == null)
            return;

        cell.enemyTime = Time.time;

        if (tweeny == null)
            tweeny = Fxy.MoveInMaze(gameObject, cell.cellPos(), OnArrival, oneCellSpeed);

        inCage = false;
        // The direction is taken before SetNextCell, while currentCell is still the cell being
        // left.
        currentDir = (cell.cellPos() - currentCell.cellPos()).normalized;
        sprites.SetSprite(gameObject, kind, currentDir);
        Vector3 dest = new Vector3(cell.cellPos().x, cell.cellPos().y, transform.position.z);

        tweeny.MoveAgainTo(dest, oneCellSpeed);
        tweeny.appStatus = App.State.GameInProgress;

        SetNextCell(cell);
    }

    /// <summary>
    /// Called by the tween when it reaches a cell; a null next cell leaves the enemy standing until
    /// another call moves it.
    /// </summary>
    public void OnArrival(Tweeny tweeny)
    {
        if (inCage)
        {
            return;
        }

        MazeCell next = currentCell.GetNextCell(currentDir, previousCell, smarter);
        if (next == null)
            return;

        PushToCell(next);
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (App.app.state != App.State.GameInProgress)
        {
            return;
        }

        // Zero means the enemy has already started, so the countdown is not run again.
        if (sleepingTime <= 0)
        {
            return;
        }

        if (inCage)
        {
            return;
        }

        sleepingTime -= Time.deltaTime;
        if (sleepingTime <= 0)
        {
            sleepingTime = 0;
            GoEnemy();
        }
    }

    /// <summary>
    /// An enemy waits in the nest while its countdown is positive, it is not caged, and its parent
    /// object is named "actors".
    /// </summary>
    public bool IsWaitingInNest()
    {
        return sleepingTime > 0 &&
            !inCage &&
            this.transform.parent.name.Equals("actors");
    }

    internal void SetCell(MazeCell cell)
    {
        currentCell = cell;
    }
}
