using System.Collections.Generic;

/// <summary>
/// A list to draw from without replacement; drawn items wait until Reincarnate puts them back.
/// Random() refills the list itself once every item has been drawn.
/// </summary>
public class RandomList<T>
{
	public List<T> ready = new List<T>();
	private List<T> used = new List<T>();

	public void Add(T item)
	{
		ready.Add(item);
	}

	public void AddFromList(List<T> items)
	{
		ready.AddRange(items);
	}

	public void Clear()
	{
		ready.Clear();
		used.Clear();
	}

	/// <summary>
	/// All items, drawn or not.
	/// </summary>
	public int Count()
	{
		return ready.Count + used.Count;
	}

	public void Reincarnate()
	{
		ready.AddRange(used);
		used.Clear();
	}

	public void Shuffle()
	{
		IList<T> list = ready;
		Randomizer.ShuffleList(ref list);
	}

	public T Random()
	{
		if (ready.Count == 0) Reincarnate();
		int i = UnityEngine.Random.Range(0, ready.Count);
		T item = ready[i];
		ready.RemoveAt(i);
		used.Add(item);
		return item;
	}

	/// <summary>
	/// A drawn item that is not equal to but.
	/// </summary>
	public T RandomBut(T but)
	{
		T item = Random();
		while (Equals(item, but)) item = Random();
		return item;
	}
}
