using System;
using UnityEngine;

/// <summary>
/// Visual moves done with Tweeny, and prefab copies put into the arena under a parent found by
/// name.
/// </summary>
public static class Fxy
{
	public static float throwTime = 0.5f;
	public static float throwDistance = 1000;

	public static GameObject AddToArena(SageGo.LiveLevel liveLevel, GameObject prefab, string name, Vector3 localPos, string parentName)
	{
		GameObject go = Go.InstantiateFromPrefab(prefab, parentName);
		go.name = name;
		go.transform.localPosition = localPos;
		SageGo.MarkAsSageGo(go, liveLevel);
		return go;
	}

	/// <summary>
	/// A wall piece for the round, stretched to scale.
	/// </summary>
	public static void CreateLine(GameObject prefab, string parentName, Vector3 localPos, Vector3 scale, string name)
	{
		AddToArena(SageGo.LiveLevel.Round, prefab, name, localPos, parentName).transform.localScale = scale;
	}

	public static GameObject ThrowInRoundSageGo(string parentName, GameObject prefab, Vector2 localPos)
	{
		Vector3 pos = new Vector3(localPos.x, localPos.y, prefab.transform.localPosition.z);
		GameObject go = AddToArena(SageGo.LiveLevel.Round, prefab, prefab.name, pos, parentName);
		ThrowIn(go);
		return go;
	}

	/// <summary>
	/// From the parent's centre out through the object (up for one at the centre), far enough to
	/// leave the screen.
	/// </summary>
	public static Vector3 GetAngleDeltaPos(GameObject go)
	{
		Vector3 p = go.transform.localPosition;
		p.z = 0;
		return (p == Vector3.zero ? Vector3.up : p.normalized) * throwDistance;
	}

	public static void ThrowIn(GameObject go)
	{
		ThrowIn(go, GetAngleDeltaPos(go));
	}

	/// <summary>
	/// Flies the object from its place + delta back to its place.
	/// </summary>
	public static void ThrowIn(GameObject go, Vector3 delta)
	{
		Vector3 place = go.transform.localPosition;
		go.transform.localPosition = place + delta;
		MoveTo(go, place, throwTime);
	}

	/// <summary>
	/// Flies the object off screen and leaves it there.
	/// </summary>
	public static Tweeny JustThrowOut(GameObject go)
	{
		return MoveTo(go, go.transform.localPosition + GetAngleDeltaPos(go), throwTime);
	}

	/// <summary>
	/// Flies the object off screen, then destroys or deactivates it.
	/// </summary>
	public static void ThrowOut(GameObject go, bool destroy)
	{
		JustThrowOut(go).endFunction = t =>
		{
			if (destroy) Go.DestroyGameObject(t.gameObject);
			else t.gameObject.SetActive(false);
		};
	}

	/// <summary>
	/// Flies the object off screen, then back to its emitter; one already in the pool stays.
	/// </summary>
	public static void ThrowOut(EmittedGo ego)
	{
		if (ego.emitter.pool.Contains(ego)) return;
		JustThrowOut(ego.gameObject).endFunction = t => ego.BackToEmitter();
	}

	public static Tweeny MoveTo(GameObject go, Vector3 localPos, float time)
	{
		Tweeny t = Tweeny.AttachTween(go);
		t.MoveToWithTime(localPos, time);
		return t;
	}

	public static Tweeny MoveGlobal(GameObject go, Vector3 pos, float time, bool fxForceState = false)
	{
		Tweeny t = Tweeny.AttachTween(go);
		t.fxForceState = fxForceState;
		t.time = time;
		t.SetGlobalPosition(pos);
		return t;
	}

	/// <summary>
	/// speed is seconds per unit of distance; onArrival may be null.
	/// </summary>
	public static Tweeny MoveInMaze(GameObject go, Vector3 localPos, Action<Tweeny> onArrival, float speed)
	{
		Tweeny t = Tweeny.AttachTween(go);
		t.endFunction = onArrival;
		t.MoveAgainTo(localPos, speed);
		return t;
	}

	public static Tweeny MoveInMaze2(GameObject go, Vector3 localPos, Action<Tweeny> onArrival, float time)
	{
		Tweeny t = MoveTo(go, localPos, time);
		t.endFunction = onArrival;
		return t;
	}

	/// <summary>
	/// Throws out every shown (active) emitted view of viewType under root.
	/// </summary>
	public static void OutCurrentTestSetViews(Type viewType)
	{
		foreach (Component view in App.app.rootGo.GetComponentsInChildren(viewType, false))
		{
			ThrowOut(view.GetComponent<EmittedGo>());
		}
	}
}
