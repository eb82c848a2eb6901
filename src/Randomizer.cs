using System.Collections.Generic;
using UnityEngine;

public static class Randomizer
{
	/// <summary>
	/// From min to max, both included.
	/// </summary>
	public static int OneInt(int min, int max)
	{
		return UnityEngine.Random.Range(min, max + 1);
	}

	/// <summary>
	/// count values from min to max (both included), each value at most maxSame times; 0 means
	/// no limit.
	/// </summary>
	public static IList<int> Random(int count, int min, int max, int maxSame)
	{
		IList<int> result = new List<int>();
		RandomList<int> pool = new RandomList<int>();
		for (int v = min; v <= max; v++)
		{
			for (int i = 0; i < maxSame; i++) pool.Add(v);
		}
		while (result.Count < count)
		{
			result.Add(maxSame > 0 ? pool.Random() : OneInt(min, max));
		}
		return result;
	}

	public static void ShuffleList<T>(ref IList<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T t = list[i];
			list[i] = list[j];
			list[j] = t;
		}
	}

	/// <summary>
	/// The objects swap their local positions at random.
	/// </summary>
	public static void ShufflePositions(IList<GameObject> gos)
	{
		IList<Vector3> positions = new List<Vector3>();
		foreach (GameObject go in gos) positions.Add(go.transform.localPosition);
		ShuffleList(ref positions);
		for (int i = 0; i < gos.Count; i++) gos[i].transform.localPosition = positions[i];
	}
}
