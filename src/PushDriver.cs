/*
 * Moves the player hero one corridor at a time from swipe input, on top of the Autopilot base. A
 * touch update stores the touchable and asks the base to push on unless the swipe repeats the
 * current direction; SetNextMove then snaps the position to the corridor grid, box-casts one
 * corridor ahead, sets the destination and the move time. Touch release and swipe-by stop the
 * movement.
 */
using UnityEngine;

/// <summary>
/// Controls game Player Hero.
/// </summary>

public class PushDriver : Autopilot, ITouchReceiver
{
    public static float corridorSize = 60;

    Touchable touchable;

    /* ITouchReceiver ---------------------------------*/
    public void TouchUpdate(Touchable touchable)
    {
        if (Game.i().state != Game.State.GameInProgress)
            return;

        // Stored for SetNextMove, which reads the swipe from it, so no move can be planned before
        // the first touch update.
        this.touchable = touchable;
        Vector3 dir = touchable.swip.SwipDirNormalizedFromPrevious();
        // A swipe in the current direction is ignored to avoid flicker from repeated pushes.
        if (dir == currentDir)    //skip calling to avoid flick affect
            return;

        PushToNext();
    }

    bool MoveCollide(Vector3 pos, Vector3 dir)
    {
        RaycastHit2D[] raysN = Physics2D.BoxCastAll(pos, transform.localScale, 0.0f, dir, corridorSize, 256);
        return raysN.Length > 0;
    }

    public override bool SetNextMove()
    {
        Vector3 aligned = Autoalignment.Aligned(transform.localPosition, corridorSize, true, corridorSize, true, false, 0.0f);

        Vector3 dir = touchable.swip.SwipDirNormalizedFromPrevious();
        currentDir = dir;
        currentDestination = aligned + currentDir * corridorSize;

        // The cast uses the parent's world position plus the snapped local position, checks only
        // layers in mask 256, and any hit within one corridor blocks the move.
        if (MoveCollide(aligned + transform.parent.position, dir))
            return false;

        //avoid no-move moves
        if (currentDestination == transform.localPosition)
            return false;

        // A destination off both axes is replaced by the snapped position, so the hero first
        // re-centres in its corridor.
        if (currentDestination.x != transform.localPosition.x)
            if (currentDestination.y != transform.localPosition.y)
                currentDestination = aligned;

        // A quarter second per corridor: a full 60-unit step takes 0.25 s and a 30-unit step 0.125
        // s.
        vTime = (currentDestination - transform.localPosition).magnitude / corridorSize * 0.25f;
        return true;
    }

    /* MonoBehaviour---------------------------------*/
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /* ITouchReceiver ---------------------------------*/
    public void OnTouchUp(Touchable touchable)
    {
        StopMoving();
    }

    public void SwipBy(Touchable touchable)
    {
        StopMoving();
    }
}
