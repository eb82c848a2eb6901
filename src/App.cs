/*
 * Runs the game's app-level flow: it finds the scene's "app", "appSage" and "root" objects once,
 * routes taps and timer events by their string tags, starts and repeats levels, and handles the
 * full-version purchase. Init must run before anything reads the static app, which is why Awake
 * calls it before localizing text. Levels are driven through the shared Lms, the timer and round
 * Counters, and the Sage, which receives every tap or timer action that App does not handle
 * itself. Settings such as the full-version flag are read and written through Preferences.
 */
using UnityEngine;
using System;

public class App : MonoBehaviour, ICounterElapsedListener
{
    public enum State
    {
        GameWaitToStart,
        GameInProgress,
        GamePaused,
        GameFailed,
        GameSuccesful,
        GameFxTransition,
        GameLevelSplashScreenShowing,
        All,
    }

    public State state;
    public static App app;
    public GameObject rootGo;
    public Skin skin;
    public Lms lms;
    public Counter timer;
    public Counter points;
    public Counter round;
    public Counter switchToNextLevel;
    public AudioManager audioManager;
    public LmsHiScores everHiScores;
    public LmsHiScores todayHiScores;
    public Sage sage;
    public GameObject showShopButtonGroup;

    public static string startNewGame = "startNewGame";
    public static string screenTitleName = "screenTitle";
    /// <summary>
    /// Localization needs app.rootGo, so Init must finish first; passing true to
    /// GetComponentsInChildren also reaches inactive TextMeshes, such as the hidden screens.
    /// </summary>
    void Awake()
    {
        Init();
        TextMesh[] items = app.rootGo.GetComponentsInChildren<TextMesh>(true);
        for (int i = 0; i < items.Length; i++) {
            Localizator.CheckTextMesh(items[i]);
        }
        OneScreen.SetCameraAtScreen(App.screenTitleName);
    }

    public static bool initialized = false;
    /// <summary>
    /// Returns at once if app is already set, so repeated calls cost nothing. sage.Init runs before
    /// the full-version button is toggled, because ShowFullVersionButton reads sage.deployment.
    /// </summary>
    public static void Init()
    {
        if (app != null)
        {
            return;
        }

        initialized = true;
        app = (App)GameObject.Find("app").GetComponent(typeof(App));
        app.sage = GameObject.Find("appSage").GetComponent(typeof(Sage)) as Sage;
        app.rootGo = GameObject.Find("root");
        app.state = App.State.GameWaitToStart;
        app.sage.Init();

        app.SetFullVersionButtonActive(ShowFullVersionButton());
    }

    public static bool ShowFullVersionButton()
    {
        // The shop button shows only when this deployment offers a full version and ads have not
        // already been removed.
        return app.sage.deployment.hasFullVersion && !IsFullVersion();
    }

    public static void PlayOneShot(AudioClip ac)
    {
        // Before Init has set app, the sound goes through the main camera's AudioSource.
        if (app == null) {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(ac);
        } else {
            app.audio.PlayOneShot(ac);
        }
    }

    void Start()
    {
        audioManager.RestartBackgroundMusic(0);
        points.Restart();
        
        //if app berore was closed in middle of day
		if (todayHiScores) {
        	todayHiScores.ClearNotTodayHiscores();
		}
        // Lms takes its level count from the active Sage, and StartLevel clamps against that
        // count.
        lms.levelsCount = sage.LevelsCount();

        if (FastCheckFullVersion())
        {
            AdmobAd.Instance().DisableAd();
        }

        OneScreen.SetCameraAtScreen(App.screenTitleName);
    }	

	/// <summary>
	/// Reads the purchase flag that OnPurchaseFullVersion stores, with false when none is stored;
	/// IsFullVersion asks PlatformAdapter instead.
	/// </summary>
	public static bool FastCheckFullVersion ()
	{
		return Preferences.GetBool(PlatformAdapter.FULL_VERSION, false);
	}

    public static bool IsFullVersion ()
	{
		return PlatformAdapter.AdsAreRemoved();
	}

    public void StartNewGame()
    {
        app.points.Restart();
        // 999 acts as "no place yet" for both the all-time and today tables.
        app.lms.hiPlace = 999;
        app.lms.todayPlace = 999;
        app.lms.levelIteration = 0;
		
        sage.OnNewGame();
        StartLevel(0);
    }

    /// <summary>
    /// Level numbers past the end are clamped to the last level: with 20 levels, 25 becomes 19.
    /// Replaying the same level raises levelIteration, while any other level resets it to 1.
    /// StartNewGame zeroes it first, so the first level always starts at iteration 1. The timer's
    /// start, maximum and current values are all set to the level time before the Sage builds the
    /// level.
    /// </summary>
    public void StartLevel(int levelNo)
    {
        TouchInput.Clear();
        if (levelNo >= app.lms.levelsCount)
        {
            levelNo = app.lms.levelsCount - 1;
        }

        if (sage.currentLevel == levelNo) {
            app.lms.levelIteration++;
        } else {            
            app.lms.levelIteration = 1;
        }
        sage.currentLevel = levelNo;
        app.round.SetValue(levelNo);
        app.lms.incorrectAnswers = 0;
        float levelTime = app.lms.LevelTime();
        timer.initialValue = levelTime;
        timer.maxValue = levelTime;
        timer.SetValue(levelTime);
        timer.tickingMode = app.timer.initialTickingMode;
 
        sage.OnStartLevel();
    }

    public void Resume()
    {
        state = App.State.GameInProgress;
        timer.tickingMode = timer.initialTickingMode;
        OneScreen.SetCameraAtScreen(OneScreen.screenPlay);
    }

    public void OnTouchUp(Touchable touchable)
    {
        // Every tap plays its own clip first. The tapEvent checks then run in order, the first
        // match wins, and any tap left unmatched goes to the Sage.
        app.audio.PlayOneShot(touchable.tapAudioClip);
        
        if (startNewGame.Equals(touchable.tapEvent))
        {
            StartNewGame();
            return;
        }

        if (OneScreen.screenPlay.Equals(touchable.tapEvent))
        {
            Play();
            return;
        }

        if (touchable.IsTapEvent("menu"))
        {
            OneScreen.SetCameraAtScreen(screenTitleName);
            return;
        }

        if (touchable.IsTapEvent("settings"))
        {
            OneScreen.SetCameraAtScreen("settings");
            return;
        }

        if ("musicSwitch".Equals(touchable.tapEvent))
        {
            audioManager.SwitchBackgroundMusic();
            return;
        }
        if ("soundsSwitch".Equals(touchable.tapEvent))
        {
            audioManager.SwitchSounds();
            return;
        }

        if ("rateMe".Equals(touchable.tapEvent))
        {
            PlatformAdapter.ShowRatePage();
            return;
        }

        if ("moreApps".Equals(touchable.tapEvent))
        {
            PlatformAdapter.ShowMoreApps();
            return;
        }

        if ("showShop".Equals(touchable.tapEvent))
        {
            OneScreen.ShowShop();
            return;
        }

        // Both "removeAds" and "buyFullVersion" buy the same product.
        if ("removeAds".Equals(touchable.tapEvent) || touchable.IsTapEvent("buyFullVersion"))
        {
            PlatformAdapter.PurchaseProduct(app.GetAndroidRemoveAdsProductId());
            return;
        }
        sage.OnTap(touchable);
    }

    public void TimeOver()
    {
        app.sage.GameOver();   
    }

    /// <summary>
    /// Dispatches on the Counter's actionOnElapsed string; any action not matched here goes to the
    /// Sage.
    /// </summary>
    public void OnTimerElapsed(Counter c)
    {
        if ("gameOver".Equals(c.actionOnElapsed))
        {
            TimeOver();
        } else if ("waitForPause".Equals(c.actionOnElapsed))
        {
            sage.ShowPauseToResume();
            sage.StartLevelSwitchingDirectly();
        }
        else if ("switchToNextLevel".Equals(c.actionOnElapsed))
        {                        
            // After a success the next round starts, with StartLevel clamping it; after a failure
            // the same round replays and its iteration count rises.
            if (app.sage.LevelSuccessed()) {
                StartLevel(app.round.Int() + 1);
            } else {
                StartLevel(app.round.Int());
            }
        } else
        {
            sage.OnTimerElapsed(c);
        }
    }   

    /// <summary>
    /// Acts only from the waiting or paused state; in every other state the call does nothing.
    /// </summary>
    public void Play()
    {
        if (state == App.State.GameWaitToStart) {
            StartNewGame();
        } else if (state == App.State.GamePaused) {
            Resume();
        }
    }

    public void CheckHighScores()
    {
        sage.CheckHiScores();
        
        // If no all-time table is assigned, the today table is skipped as well.
        if (everHiScores == null)
        {
            return;
        }
        
        everHiScores.CheckNewHiScores();
        todayHiScores.CheckNewHiScores();
    }
    

    internal void SetFullVersionButtonActive(bool a)
    {
        if (showShopButtonGroup != null) {
            showShopButtonGroup.SetActive(a);
        }
    }

    /// <summary>
    /// An empty deployment productId falls back to the bundle identifier plus
    /// ".product.remove.ads".
    /// </summary>
    internal string GetAndroidRemoveAdsProductId()
    {
        if (string.Empty.Equals(app.sage.deployment.productId)) {
            return app.sage.deployment.bundleIdentifier + ".product.remove.ads";
        }
        return app.sage.deployment.productId;
    }

    internal void OnEmitterMessage(Emitter emitter)
    {
        app.sage.OnEmitterMessage(emitter);
    }

    /// <summary>
    /// The flag is stored first so that FastCheckFullVersion already reports the purchase while
    /// ads, sprites, the button and the Sage are updated.
    /// </summary>
    internal void OnPurchaseFullVersion()
    {
        Preferences.SetBool(PlatformAdapter.FULL_VERSION, true);
        AdmobAd.Instance().DisableAd();
        Emitter.ReloadAllEmittersSprites();
        app.SetFullVersionButtonActive(false);

        app.sage.OnPurchaseFullVersion();
    }
}
