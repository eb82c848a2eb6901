/*
 * Moves its game object step by step with one reused tween: PushToNext takes the next destination
 * from SetNextMove and asks the tween to move there over vTime. OnArrival then repeats this while
 * isAutoRepeat is set.
 */
using UnityEngine;

public class Autopilot : MonoBehaviour {

    Tweeny tweeny;
    public bool isAutoRepeat = true;
    public float vTime = 0.1f;
    public bool naturalRotation = false;

    public Vector3 currentDestination;
    public Vector3 currentDir;

    void Start() {

    }

    void Update() {

    }

    public void PushToNext() {
        if (SetNextMove()) {
            if (tweeny == null) {
                // The tween is created on the first successful step and kept for all later steps.
                tweeny = Fxy.MoveInMaze2(gameObject, currentDestination, OnArrival, vTime);
                tweeny.appStatus = App.State.All;
                tweeny.coreStatus = Game.State.All;
            }

            tweeny.enabled = true;
            tweeny.MoveToWithTime(currentDestination, vTime);
        } else {
            StopMoving();
        }
    }

    public void OnArrival(Tweeny tweeny) {
        if (isAutoRepeat) {
            PushToNext();
        } else {
            currentDir = Vector3.zero;
        }
    }

    public virtual bool SetNextMove() {
        // The default step is 60 units along local x and never stops the chain. Subclasses can
        // override this to choose other destinations, or return false to stop moving.
        currentDestination = transform.localPosition + new Vector3(60, 0, 0);
        return true;
    }

    public void StopMoving() {
        currentDir = Vector3.zero;
        if (tweeny != null) {
            tweeny.enabled = false;
        }
    }
}
