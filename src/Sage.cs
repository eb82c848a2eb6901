using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the games. App drives the cycle: OnNewGame, then OnStartLevel for every level; a
/// completed round starts App.switchToNextLevel's countdown, whose end starts the next level.
/// </summary>
public abstract class Sage : MonoBehaviour
{
	public static string sageStuffGoName = "sageStuff";
	public static float roundCompleteDelay = 2f;
	public static float bannerHeight = 50f;

	public int currentLevel;
	public string language;
	public List<string> fullVersionItems;
	public SageSkin sageSkin;
	public SageColors sageColors;
	public SagePrefabs sagePrefabs;
	public SageEmitters sageEmitters = new SageEmitters();
	public BalloonsParams balloonsParams;
	public SageDeployment deployment = new SageDeployment();
	public SageEventTrigger eventTrigger = new SageEventTrigger();
	public List<Box> boxes = new List<Box>();
	public float arenaWidth = 600;
	public float arenaHeight = 800;
	public float infoScreenSpriteGap;

	public abstract bool LevelSuccessed();
	public abstract bool IsRoundCompleted();
	public abstract void CreateRoundPieces(int level);

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnEscapeKeyDown();
		}
		eventTrigger.Check(this);
	}

	public virtual void Init()
	{
		if (sageEmitters.general == null)
		{
			sageEmitters.FindGos();
		}
	}

	public virtual int LevelsCount()
	{
		return 20000;
	}

	/// <summary>
	/// Levels are counted from 1 where players see them.
	/// </summary>
	public int LevelOrd()
	{
		return currentLevel + 1;
	}

	/// <summary>
	/// Boxes are collected anew by each game's override after this.
	/// </summary>
	public virtual void CreateSageGameObjects()
	{
		boxes.Clear();
	}

	public void OnNewGame()
	{
		CreateSageGameObjects();
	}

	/// <summary>
	/// A level started while paused (the pause came during the switch) stays paused until Resume.
	/// </summary>
	public virtual void OnStartLevel()
	{
		if (App.app.state != App.State.GamePaused)
		{
			OneScreen.SetCameraAtScreen(OneScreen.screenPlay);
			App.app.state = App.State.GameInProgress;
		}
		RecreateRoundPieces(currentLevel);
		App.PlayOneShot(sageSkin.sounds.levelStarted);
	}

	/// <summary>
	/// Emitted objects go back to their pools and round objects of the last round are destroyed
	/// before the new round is built.
	/// </summary>
	public void RecreateRoundPieces(int level, bool clearRound = true, bool clearEmitted = true)
	{
		SageGo[] gos = FindObjectsOfType<SageGo>();
		foreach (SageGo g in gos)
		{
			if (clearEmitted && g.liveLevel == SageGo.LiveLevel.SageEmitter)
			{
				g.emitter.BackTo(g.gameObject);
			}
		}
		foreach (SageGo g in gos)
		{
			if (clearRound && g.liveLevel == SageGo.LiveLevel.Round)
			{
				Go.DestroyGameObject(g.gameObject);
			}
		}
		CreateRoundPieces(level);
	}

	/// <summary>
	/// Called after every change that may end the round; the first call that finds it completed
	/// starts the switch to the next level.
	/// </summary>
	public void CheckRoundState()
	{
		Counter switching = App.app.switchToNextLevel;
		if (App.app.state != App.State.GameInProgress || switching.IsTicking() || !IsRoundCompleted())
		{
			return;
		}
		App.app.timer.tickingMode = Counter.TickingMode.None;
		App.PlayOneShot(sagePrefabs.roundComplete);
		if (BalloonsPrize())
		{
			BalloonsTool.StartBalloons(balloonsParams, Vector3.up, sageEmitters.general);
		}
		switching.StartActionCountdown("switchToNextLevel", roundCompleteDelay);
	}

	public void StartLevelSwitchingDirectly()
	{
		App.app.switchToNextLevel.actionOnElapsed = "switchToNextLevel";
		App.app.switchToNextLevel.tickingMode = Counter.TickingMode.None;
		App.app.OnTimerElapsed(App.app.switchToNextLevel);
	}

	public void GameOver()
	{
		App.app.state = App.State.GameFailed;
		App.app.switchToNextLevel.tickingMode = Counter.TickingMode.None;
		App.PlayOneShot(sageSkin.sounds.gameOver);
		App.app.CheckHighScores();
	}

	public void ShowPauseToResume()
	{
		App.app.state = App.State.GamePaused;
		App.app.timer.tickingMode = Counter.TickingMode.None;
		OneScreen.SetCameraAtScreen(sageSkin.pauseScreen.name);
	}

	internal virtual void OnEscapeKeyDown()
	{
		if (App.app.state == App.State.GameInProgress)
		{
			ShowPauseToResume();
			return;
		}
		Application.Quit();
	}

	/// <summary>
	/// Taps that App leaves to the sage; games handle their own first.
	/// </summary>
	public virtual void OnTap(Touchable touchable)
	{
		if (touchable.IsTapEvent("pause") && App.app.state == App.State.GameInProgress)
		{
			ShowPauseToResume();
			return;
		}
		if (touchable.IsTapEvent("goToMenu"))
		{
			GoToMenu(touchable);
		}
	}

	public virtual void GoToMenu(Touchable touchable)
	{
		App.app.state = App.State.GameWaitToStart;
		OneScreen.SetCameraAtScreen(App.screenTitleName);
	}

	public virtual void OnDuplicate(GameObject original, Touchable touchable)
	{
	}

	public virtual void OnDragStep(Swip swip)
	{
	}

	public virtual void OnTouchUp(Swip swip)
	{
	}

	public virtual void OnTimerElapsed(Counter c)
	{
	}

	/// <summary>
	/// An emitter reports that everything it emitted this round came back.
	/// </summary>
	public virtual void OnEmitterMessage(Emitter emitter)
	{
		CheckRoundState();
	}

	/// <summary>
	/// Timed events from eventTrigger arrive with the sage's own GameObject. "ShowLevelScreen"
	/// ends the level splash screen and starts play.
	/// </summary>
	public virtual void OnEvent(GameObject go, string name)
	{
		if ("ShowLevelScreen".Equals(name))
		{
			OneScreen.SetCameraAtScreen(OneScreen.screenPlay);
			App.app.state = App.State.GameInProgress;
		}
	}

	/// <summary>
	/// A hero met a bonus that helps: it is collected (Bonus.Collect scores it and comes back to
	/// AfterBonusCollected).
	/// </summary>
	public virtual void OnPositiveBonusMeet(Bonus b)
	{
		b.Collect();
	}

	public virtual void AfterBonusCollected(Bonus b)
	{
		CheckRoundState();
	}

	public GameObject AddRoundActor(string name, GameObject prefab, Vector3 localPos)
	{
		return Fxy.AddToArena(SageGo.LiveLevel.Round, prefab, name, localPos, "actors");
	}

	public virtual bool BalloonsPrize()
	{
		return false;
	}

	public virtual bool IsAnswerValue(string s)
	{
		return false;
	}

	/// <summary>
	/// Feeds the game's own hi-score list, when the scene has one.
	/// </summary>
	public void CheckHiScores()
	{
		HiScoresBoss boss = App.app.rootGo.GetComponentInChildren<HiScoresBoss>();
		if (boss != null)
		{
			boss.CheckHighScoresOnEndGame();
		}
	}

	internal virtual void OnPurchaseFullVersion()
	{
	}

	public virtual void OnRemovePurchase()
	{
	}

	/// <summary>
	/// Lifts "workArea" above the banner while ads are shown.
	/// </summary>
	public void SetWorkAreaYPositionBasedIfBannerExists()
	{
		GameObject workArea = GameObject.Find("workArea");
		if (workArea == null)
		{
			return;
		}
		float y = AdmobAd.Instance().IsAdEnabled() ? bannerHeight : 0;
		Go.SetLocalXY(workArea, workArea.transform.localPosition.x, y);
	}

	/// <summary>
	/// Boxes still waiting for an answer; inactive boxes are not counted.
	/// </summary>
	public static int UnansweredAnswerBoxes()
	{
		int count = 0;
		foreach (AnswerBox ab in App.app.rootGo.GetComponentsInChildren<AnswerBox>())
		{
			if (ab.isWaitingForAnswer())
			{
				count++;
			}
		}
		return count;
	}

	public static bool IsDigit(string s)
	{
		return s.Length == 1 && char.IsDigit(s[0]);
	}
}

[Serializable]
public class SageDeployment
{
	public bool hasFullVersion;
	public string productId = "";
	public string bundleIdentifier;
}

/// <summary>
/// Named events that reach Sage.OnEvent once their delay has passed.
/// </summary>
[Serializable]
public class SageEventTrigger
{
	private List<string> names = new List<string>();
	private List<float> times = new List<float>();

	public void AddEventTrigger(string name, float delay)
	{
		names.Add(name);
		times.Add(Time.time + delay);
	}

	internal void Check(Sage sage)
	{
		for (int i = names.Count - 1; i >= 0; i--)
		{
			if (times[i] > Time.time)
			{
				continue;
			}
			string name = names[i];
			names.RemoveAt(i);
			times.RemoveAt(i);
			sage.OnEvent(sage.gameObject, name);
		}
	}
}
