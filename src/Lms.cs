/*
 * Groups serializable level settings with containers for sounds, prefabs and colors; LevelTime
 * derives a level's time from levelIteration.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class Lms {

	public int levelsCount;


	public int levelIteration;

	/// <summary>
	/// Static, so one value is shared by every instance and Unity does not serialize it.
	/// </summary>
	public static int fasterIteration = 6;
	public static float oneDose = 30f;


	public float LevelTime() {

		// Time drops by oneDose per iteration until fasterIteration: iteration 0 gives (6-0+1)*30
		// = 210, iteration 5 gives 60, and 6 or more gives 30.
		if ( levelIteration >= fasterIteration ) {
			
			return oneDose;

		} else {

			return (fasterIteration - levelIteration + 1)*oneDose;

		}
		
	}

	public LmsSounds sounds;
	public LmsPrefabs prefabs;
	public LmsColors colors;
	public float draggingScale;

	public float hiPlace, todayPlace;

	public int incorrectAnswers;
}

[System.Serializable]
public class LmsColors {

	public Color answerPattern;

	public Color answerCorrectlyAnswered;
	public Color answerIncorrectlyAnswered;
}

[System.Serializable]
public class LmsPrefabs {
	public GameObject answer;
	public GameObject pieceText;
}

[System.Serializable]
public class LmsSounds {
	public AudioClip correctMatch;

	public AudioClip correctAnswer;
	public AudioClip incorrectAnswer;


	public AudioClip click;
	
	public List<AudioClip> balloonsPopsFx;

}
