/*
 * Moves the hero through the maze from swipe input. Each touch update reads the swipe direction,
 * turns the hero, finds the hero's cell from its local position, asks that cell for the cell in
 * the swipe direction and retargets one tween toward it. Lifting the finger or swiping by destroys
 * the tween, which stops the hero.
 */
using UnityEngine;

/// <summary>
/// Controls game hero.
/// </summary>

public class MazeDriverB : MonoBehaviour, ITouchReceiver
{
    public MazeGrid grid;
    public MazeCell currentCell;
    public MazeCell previousCell;

    public float oneCellSpeed = 0.006f;

    public bool naturalRotation;

    private Vector3 wantsToDir;

    private Tweeny tweeny;

    public bool ab;

    private MazeCell currentDestinationCell;

    public void TouchUpdate(Touchable touchable)
    {
        if (App.app.state != App.State.GameInProgress)
            return;

        TryPush(touchable);
    }

    public void SetNextCell(MazeCell next)
    {
        previousCell = currentCell;
        currentCell = next;
    }

    /// <summary>
    /// Uses the Maze1 sage's grid when present and otherwise the Maze2 sage's; if the sage is
    /// neither, the cast yields null and reading grid throws.
    /// </summary>
    public MazeGrid GetGridFromMazeSage()
    {
        Maze1Sage sageMaze1 = App.app.sage as Maze1Sage;
        if (sageMaze1 != null)
            return sageMaze1.grid;

        else
            return (App.app.sage as Maze2Sage).grid;
    }

    public void TryPush(Touchable touchable)
    {
        wantsToDir = touchable.swip.SwipDirNormalizedFromPrevious();
        Go.SetHeroRotation(gameObject, wantsToDir, naturalRotation);

        // find next cell
        MazeGrid grid = GetGridFromMazeSage();

        // The current cell comes from the hero's position each time, not from currentCell.
        MazeCell current = grid.localPosToMazeCell(transform.localPosition);
        MazeCell next = current.RaycastCell(wantsToDir);

        // Already level with the target on the swipe axis, for example a vertical swipe with equal
        // y, stops the hero instead of moving it.
        bool alreadyThere = wantsToDir.IsVertical() && transform.localPosition.y == next.cellPos().y;
        alreadyThere |= wantsToDir.IsHorizontal() && transform.localPosition.x == next.cellPos().x;

        if (alreadyThere)
        {
            Destroy(tweeny);
            return;
        }

        if (next.cellPos() == transform.localPosition) //already there ?
            return;

        Go.SetHeroRotation(gameObject, wantsToDir, naturalRotation);

        // A target differing in both x and y is replaced by the current cell, so the hero first
        // moves back onto the current cell's centre.
        if (next.cellPos().x != transform.localPosition.x)
            if (next.cellPos().y != transform.localPosition.y)
                next = current;

        // The tween is made once with no arrival callback and retargeted by MoveAgainTo on later
        // swipes.
        if (tweeny == null)
            tweeny = Fxy.MoveInMaze(gameObject, next.cellPos(), null, oneCellSpeed);

        Vector3 dest = new Vector3(next.cellPos().x, next.cellPos().y, transform.position.z);
        tweeny.MoveAgainTo(dest, oneCellSpeed);
        tweeny.appStatus = App.State.GameInProgress;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    internal void SetCell(MazeCell cell)
    {
        currentCell = cell;
    }

    public void OnTouchUp(Touchable touchable)
    {
        if (tweeny == null)
            return;

        Destroy(tweeny);
    }

    public void SwipBy(Touchable touchable)
    {
        if (tweeny == null)
            return;
        Destroy(tweeny);
    }
}
