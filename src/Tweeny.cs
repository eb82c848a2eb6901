using System;
using UnityEngine;

/// <summary>
/// Moves its object to a target over time, ends exactly on it and then calls endFunction. It
/// advances only while App.app.state is appStatus and Game.i().state is coreStatus (All: any).
/// </summary>
public class Tweeny : MonoBehaviour
{
	// Flight time for SetGlobalPosition, set on prefabs.
	public float time = 1;
	// Above 0: the object goes after this many seconds (back to its emitter if it has one).
	public float lifeTime;
	public App.State appStatus = App.State.All;
	public Game.State coreStatus = Game.State.All;
	public Action<Tweeny> endFunction;
	// Full turns about z made during the move.
	public int withRotateTricks;
	// Holds the app in appStatus while moving, and back in GameInProgress on arrival.
	public bool fxForceState;

	private bool moving;
	private bool global;
	private Vector3 from;
	private Vector3 to;
	private float duration;
	private float elapsed;
	private float turned;

	/// <summary>
	/// A new tween for go; any tween already on it is removed, so one tween drives an object.
	/// </summary>
	public static Tweeny AttachTween(GameObject go)
	{
		foreach (Tweeny t in go.GetComponentsInChildren<Tweeny>(true))
		{
			if (t.gameObject == go) Destroy(t);
		}
		return go.AddComponent<Tweeny>();
	}

	public static void AttachDestroyTween(GameObject go, float lifeTime)
	{
		AttachTween(go).lifeTime = lifeTime;
	}

	public void MoveToWithTime(Vector3 localDestination, float seconds)
	{
		Begin(localDestination, seconds, false);
	}

	/// <summary>
	/// speed is seconds per unit of distance.
	/// </summary>
	public void MoveAgainTo(Vector3 localDestination, float speed)
	{
		Begin(localDestination, (localDestination - transform.localPosition).magnitude * speed, false);
	}

	public void SetGlobalPosition(Vector3 destination)
	{
		Begin(destination, time, true);
	}

	private void Begin(Vector3 destination, float seconds, bool isGlobal)
	{
		global = isGlobal;
		from = global ? transform.position : transform.localPosition;
		to = destination;
		duration = seconds;
		elapsed = 0;
		turned = 0;
		moving = true;
	}

	void Update()
	{
		if (fxForceState && moving) App.app.state = appStatus;
		if (appStatus != App.State.All && App.app.state != appStatus) return;
		if (coreStatus != Game.State.All && Game.i().state != coreStatus) return;

		if (lifeTime > 0)
		{
			lifeTime -= Time.deltaTime;
			if (lifeTime <= 0)
			{
				EmittedGo ego = GetComponent<EmittedGo>();
				if (ego != null) ego.BackToEmitter();
				else Destroy(gameObject);
				return;
			}
		}
		if (!moving) return;

		elapsed += Time.deltaTime;
		float f = elapsed < duration ? elapsed / duration : 1;
		transform.Rotate(0, 0, 360 * withRotateTricks * f - turned);
		turned = 360 * withRotateTricks * f;
		Vector3 p = f < 1 ? from + (to - from) * f : to;
		if (global) transform.position = p;
		else transform.localPosition = p;
		if (f < 1) return;

		// The callback may start a new move or destroy the object, so nothing follows it.
		moving = false;
		if (fxForceState) App.app.state = App.State.GameInProgress;
		if (endFunction != null) endFunction(this);
	}
}
