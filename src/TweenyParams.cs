/*
 * Serializable data holders. LmsHiScore pairs a Counter-held score with a day string and persists
 * both in Preferences, under the key prefix plus "_date" and "_points".
 */
using UnityEngine;

[System.Serializable]
public class TweenyParams
{
	public Vector3 localPosition;
	public float materialAlpha;
}

[System.Serializable]
public class LmsHiScore
{
	public Counter points;
	public string date;
	
	public static string datePatt = "yyyy-MM-dd";
	
	
	public void SetValue(LmsHiScore newHiScore, string keyPrefix)
	{
		this.date = newHiScore.date;
		SetValue(newHiScore.points.value, keyPrefix, false);
	}
	
	/// <summary>
	/// Every SetValue call saves straight away; setToday also stamps the current day.
	/// </summary>
	public void SetValue(float points, string keyPrefix, bool setToday)
	{
		if (setToday)
		{
			this.date = todayAsString();
		}
		
		this.points.SetValue(points);
		SaveToPreferences(keyPrefix);
	}
	
	/// <summary>
	/// This compares day strings built with datePatt, so the result is true only when the score was
	/// stored today.
	/// </summary>
	public bool isToday()
	{
		return(this.date.Equals(todayAsString()));
	}
	
	public void LoadFromPreferences(string keyPrefix)
	{
		// When the keys are missing, the values default to today and 0 points.
		this.date = Preferences.GetString(keyPrefix + "_date", todayAsString());
		this.points.SetValue(Preferences.GetFloat(keyPrefix + "_points", 0));
	}
	
	public static string todayAsString()
	{
		return(System.DateTime.Now.ToString(datePatt));
	}
	
	public void SaveToPreferences(string keyPrefix)
	{
		Preferences.SetString(keyPrefix + "_date", this.date);
		Preferences.SetFloat(keyPrefix + "_points", this.points.value);
	}
}
