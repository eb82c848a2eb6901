/*
 * Builds a time-reading round. It picks a random time for the level, loads it into the
 * "timeCounter" Counter, and sets four answer boxes to its digits as HH and MM, hiding the
 * tens-of-hours box below 10 hours. The level succeeds when points exceed 200 times (round + 1),
 * and the round completes when no answer boxes remain unanswered.
 */
using UnityEngine;

[System.Serializable]
public class ReadClockSagePrefabs
{
		public GameObject readClockAnalogFace;
		public GameObject clockAmPmLabel;
		public GameObject anchorHandHour;
		public GameObject anchorHandMinute;
}

public class ReadClockSage : Sage {

	public ReadClockSagePrefabs prefabs = null;
	public AnswerBox answerBox0;
	public AnswerBox answerBox1;
	public AnswerBox answerBox2;
	public AnswerBox answerBox3;
	static public float levelSuccesedPoints = 200;
	private float lastValue = -1;

	public override void CreateSageGameObjects ()
	{
		base.CreateSageGameObjects ();
		// The last round of a game may have hidden answerBox0, and Find sees only active objects.
		if (answerBox0 != null) answerBox0.gameObject.SetActive(true);
		answerBox0  = GameObject.Find("answerBox0" ).GetComponent<AnswerBox>();
		answerBox1  = GameObject.Find("answerBox1" ).GetComponent<AnswerBox>();
		answerBox2  = GameObject.Find("answerBox2" ).GetComponent<AnswerBox>();
		answerBox3  = GameObject.Find("answerBox3" ).GetComponent<AnswerBox>();
	}

	public override void OnDuplicate(GameObject original, Touchable touchable)
	{
		var answer = touchable.GetComponent<Answer>();
		if (answer != null)
		{
			answer.SetAsJustDuplicated();
		}
	}

	public override void OnTouchUp(Swip swip)
	{
		var answer = swip.touchable.GetComponent<Answer>();
		if (answer != null)
			answer.OnEndDrag(swip);
	}

	public override void CreateRoundPieces (int level)
	{
		Counter.RefreshAllListeners();

		float timeForLevel = GetTimeForLevel (level);
		GameObject timeCounterGo = GameObject.Find("timeCounter");
		
		Counter timeCounter = timeCounterGo.GetComponent(typeof(Counter)) as Counter;
		timeCounter.SetValue(0);
		const float timeFadeSec = 2.0f;
		// The counter starts at 0 and has the level's seconds added with a two-second fade.
		timeCounter.SetValueToAdd(timeForLevel, /*raise*/ true, timeFadeSec);
		timeCounter.DataToUi();

		// For example, 48300 seconds gives 13 hours, so the boxes read 1 and 3; 48300 % 3600 =
		// 1500 gives 25 minutes, so they read 2 and 5.
		int hours = (int) Mathf.Floor(timeForLevel / 3600f);

		if (hours >= 10)
		{
			answerBox0.gameObject.SetActive(true);
			answerBox0.SetQuestion(hours / 10);
		}
		else
		{
			answerBox0.gameObject.SetActive(false);
		}

		answerBox1.SetQuestion(hours % 10);
		int minutes = (int) Mathf.Floor((timeForLevel % 3600f) / 60f);
		answerBox2.SetQuestion(minutes / 10);
		answerBox3.SetQuestion(minutes % 10 );		
	}

	public float GetTimeForLevel (int level)
	{
		float timeForLevel;
		
		// Unity's integer Random.Range excludes its maximum. Level 0 gives whole hours 0 to 11,
		// and level 1 gives whole hours 0 to 23. Level 2 adds 15, 30 or 45 minutes, level 3 adds a
		// multiple of 5 from 5 to 55, and level 4 and up adds any minute 0 to 59.
		float hour = UnityEngine.Random.Range(0,12);
		float offset = 0;

		if(level >= 1)
			hour = UnityEngine.Random.Range(0, 24);
		if(level == 2)
			offset = UnityEngine.Random.Range(1,4)*15;
		if(level == 3)
			offset = UnityEngine.Random.Range(1,12)*5;
		if(level >= 4)
			offset = UnityEngine.Random.Range(0,60);
		
		timeForLevel = 3600 * hour + offset * 60;
		// Recurses until the time differs from the previous call's, so two rounds in a row never
		// repeat a time.
		if(timeForLevel == lastValue){
			timeForLevel = GetTimeForLevel(level);
		}
		lastValue = timeForLevel;
		return timeForLevel;
	}

	public override bool BalloonsPrize()
	{
		return LevelSuccessed();
	}

    public override bool LevelSuccessed()
	{
		// For example, with round.Int() at 2 the player needs more than 600 points.
		return App.app.points.value > levelSuccesedPoints * (App.app.round.Int()+1);
	}

    public override bool IsRoundCompleted()
	{ 
		return Sage.UnansweredAnswerBoxes() <= 0;
	}


    public override bool IsAnswerValue(string s)
	{
		return Sage.IsDigit(s);
	}

	public override int LevelsCount ()
	{
		return 20000;
	}
}
