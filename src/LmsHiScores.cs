using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hi-score table, best first. Each row shows its points through its own Counter and is kept
/// in preferences under keyPrefix + row index. App's todayHiScores keeps only today's rows.
/// </summary>
public class LmsHiScores : MonoBehaviour
{
	public string keyPrefix;
	public List<LmsHiScore> rows;
	private bool loaded;

	void Start()
	{
		Load();
	}

	private void Load()
	{
		if (loaded)
		{
			return;
		}
		loaded = true;
		for (int i = 0; i < rows.Count; i++)
		{
			rows[i].LoadFromPreferences(Key(i));
		}
	}

	private string Key(int i)
	{
		return keyPrefix + i;
	}

	/// <summary>
	/// Rows from other days are dropped; today's move up and empty rows fill the end.
	/// </summary>
	public void ClearNotTodayHiscores()
	{
		Load();
		int k = 0;
		for (int i = 0; i < rows.Count; i++)
		{
			if (rows[i].isToday())
			{
				if (k != i)
				{
					rows[k].SetValue(rows[i], Key(k));
				}
				k++;
			}
		}
		for (; k < rows.Count; k++)
		{
			rows[k].SetValue(0, Key(k), true);
		}
	}

	/// <summary>
	/// Enters the game's points above the first row with fewer points; the place (from 1, or 999
	/// for none) goes to lms.hiPlace, or lms.todayPlace for the today table.
	/// </summary>
	public void CheckNewHiScores()
	{
		Load();
		float points = App.app.points.GetValueWithValueToAdd();
		int place = 0;
		while (place < rows.Count && points <= rows[place].points.value)
		{
			place++;
		}
		if (place < rows.Count)
		{
			for (int i = rows.Count - 1; i > place; i--)
			{
				rows[i].SetValue(rows[i - 1], Key(i));
			}
			rows[place].SetValue(points, Key(place), true);
		}
		float shown = place < rows.Count ? place + 1 : 999;
		if (App.app.todayHiScores == this)
		{
			App.app.lms.todayPlace = shown;
		}
		else
		{
			App.app.lms.hiPlace = shown;
		}
	}
}
