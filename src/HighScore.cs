/*
 * Keeps a ten-entry score table in Preferences. Each HiScore reads its points, level and name
 * under keys built from its 1-based ord. At the end of a game, HiScoresBoss inserts the final
 * score where it beats an entry, drops the overflow, renumbers and saves every entry. It then
 * writes the table to a text label, with the new entry in bold.
 */
using System.Collections.Generic;
using UnityEngine;

public class HiScore
{
	public string playerName;
	public int points;
    public int level;
    public int ord;

	public HiScore (int ord)
	{
        this.ord = ord;
		LoadFromPersistent();
	}
	
	public string ToShowString() {
        // For example, ord 3 with 1250 points at level 7 shows as "03.     001250     level 07".
        return ord.ToString("D2") + ".     " + points.ToString("D6") + "     level " + level.ToString("D2");
	}
	
	void LoadFromPersistent (){
        string keyPrefix = "hiScore3" + ord.ToString();
        points = Preferences.GetInt(keyPrefix + ".points", 0);
        level = Preferences.GetInt(keyPrefix + ".level", 1);
        playerName = Preferences.GetString(keyPrefix + ".playerName", string.Empty);
	}
	
	public void SaveToPersistent (){
		string keyPrefix = "hiScore3" + ord.ToString();
		Preferences.SetInt(keyPrefix + ".points", points);
		Preferences.SetInt(keyPrefix  + ".level", level);
		Preferences.SetString(keyPrefix  + ".playerName", playerName);
	}
}

public class HiScoresBoss : MonoBehaviour {

    public List<HiScore> scores;
	
	public static int scoresCount = 10;
	
	public int newIndex;

	public void ResetCurrentPosition() {
		newIndex = scoresCount;	
	}
	
	public void CheckHighScoresOnEndGame() {
		
		CheckInit();
		
		int currentPoints = (int)App.app.points.GetValueWithValueToAdd();

		newIndex = scoresCount;		
		// The loop assumes entries run from highest to lowest points, so the first entry with
		// fewer points gives the insertion index. A tie never displaces an existing score. With no
		// match, newIndex stays at scoresCount; ScoresToString never reaches that index, so no
		// line is bold.
		foreach (HiScore oneScore in scores) {
			if (oneScore.points < currentPoints ) {
				newIndex = oneScore.ord - 1;
				break;
			}
		}
		
		if (newIndex < scoresCount) {
			HiScore inserted = new HiScore(newIndex + 1);
			inserted.points = currentPoints;
            inserted.level = App.app.sage.LevelOrd();
			scores.Insert(newIndex , inserted);
		} 
		if (scores.Count > scoresCount) {
			// Removing at scoresCount drops the entry that the insert pushed past the end.
			scores.RemoveAt(scoresCount); 
		}
		
		int count = 0;
		foreach (HiScore oneScore in scores) {
			count++;
			oneScore.ord = count;
			oneScore.SaveToPersistent();
		}
		
		DataToUi();
	}
	
	void Start () {
	}
	
	
	// Update is called once per frame
	void Update () {
	}
	
	public void DataToUi() {
		CheckInit ();
		TMPro.TextMeshPro tmPro = GameObject.Find ("hiscoresLabel").GetComponent<TMPro.TextMeshPro> ();
		tmPro.text = ScoresToString ();
	}
	
	void CheckInit () {
		if (scores != null) {
			return;
		}
		scores = new List<HiScore>();
		ReadScores ();
	}

	void ReadScores ()
	{
        for (int i = 1; i <= scoresCount; i++)
        {
            HiScore score = new HiScore(i);
			scores.Add(score);
		}
	}
	
	public void SaveScores ()
	{
		foreach (HiScore score in scores) {
			score.SaveToPersistent();
		}		
	}

	private string ScoresToString() {
		string str = string.Empty;
		int count = -1;
		foreach (HiScore score in scores) {
			count++;
			if (count == newIndex) {
				str += "<b>" + score.ToShowString() + "</b>\n";
			} else {
				str +=  score.ToShowString() + "\n";
			}
		}
		return str;
	}
}
