using UnityEngine;

public static class Tool<T> where T : Component
{
	/// <summary>
	/// The active component of that type nearest to go in x and y; with skipGo, go's own is left
	/// out. Null when there is none.
	/// </summary>
	public static T GetNearest(System.Type type, GameObject go, bool skipGo)
	{
		T nearest = null;
		float best = float.PositiveInfinity;
		foreach (Object o in Object.FindObjectsOfType(type))
		{
			T t = o as T;
			Vector2 d = t.transform.position - go.transform.position;
			if ((skipGo && t.gameObject == go) || d.magnitude >= best) continue;
			nearest = t;
			best = d.magnitude;
		}
		return nearest;
	}
}
