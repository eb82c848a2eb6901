// The shell of every scene with an App: "app" (App, Game, AudioSource), "appSage" with the game's Sage, "root" with
// the counters and their labels, the screens OneScreen moves the camera between, and "backgroundMusic".
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the shell's screen roots as static fields that Build sets. The scene files read them
/// afterwards (AppShell.Play, AppShell.Title, AppShell.Root), so they are null until Build has run.
/// </summary>
public static class AppShell
{
    /// <summary>
    /// Root is the parent of every screen. Each screen sits 2000 world units further along x than
    /// the one before it.
    /// </summary>
    public static GameObject Root, Title, Play, Settings, Pause, Shop;

    /// <summary>Builds the shell around a sage of type T; the game's own part is added to the returned sage.</summary>
    public static T Build<T>() where T : Sage
    {
        // The camera is made first. App, Game, the effects AudioSource and FxPulsatorAds then all
        // go on the one "app" object, while the sage gets an object of its own, "appSage".
        GameObject appGo = CameraAndApp();
        App app = appGo.AddComponent<App>();
        appGo.AddComponent<Game>();
        appGo.AddComponent<AudioSource>();
        appGo.AddComponent<FxPulsatorAds>();
        T sage = Kit.Obj("appSage").AddComponent<T>();
        Root = Kit.Obj("root");

        // Screens are spaced along x: title at 0, play at 2000, settings at 4000, pause at 6000
        // and shop at 8000. The names for title, play and shop come from App and OneScreen
        // constants; "settings" and "screenPause" are literals.
        Title = Kit.Obj(App.screenTitleName, Root, 0, 0);
        Play = Kit.Obj(OneScreen.screenPlay, Root, 2000, 0);
        Settings = Kit.Obj("settings", Root, 4000, 0);
        Pause = Kit.Obj("screenPause", Root, 6000, 0);
        Shop = Kit.Obj(OneScreen.screenShopName, Root, 8000, 0);

        // This one click clip serves both as the lms click sound and as the tap sound of every
        // shell button below.
        AudioClip click = Kit.Clip("click");
        app.lms = new Lms
        {
            sounds = new LmsSounds
            {
                correctMatch = Kit.Clip("correctMatch"), correctAnswer = Kit.Clip("correctAnswer"),
                incorrectAnswer = Kit.Clip("incorrectAnswer"), click = click,
                balloonsPopsFx = new List<AudioClip> { Kit.Clip("pop") }
            },
            colors = new LmsColors { answerCorrectlyAnswered = Color.green, answerIncorrectlyAnswered = Color.red },
            prefabs = new LmsPrefabs(),
            draggingScale = 1
        };
        // Only the timer ticks (down, by time) and names an action on elapsing, "gameOver". The
        // other counters have an empty action. switchToNextLevel works in every App state rather
        // than only during play.
        app.timer = NewCounter("timer", Counter.TickingMode.DecreasingByTime, App.State.GameInProgress, "gameOver");
        app.timer.checkMaxValue = true;
        app.points = NewCounter("points", Counter.TickingMode.None, App.State.GameInProgress, "");
        app.points.addingTime = 0.5f;
        app.round = NewCounter("round", Counter.TickingMode.None, App.State.GameInProgress, "");
        app.switchToNextLevel = NewCounter("switchToNextLevel", Counter.TickingMode.None, App.State.All, "");

        // The title shows the runtime type name of the sage, for example "ReadClockSage" in the
        // clock scene.
        Kit.Text("title", Title, 0, 200, sage.GetType().Name);
        Kit.Text("best", Title, 0, 120, "#best");
        Kit.Button("play", Title, 0, 0, OneScreen.screenPlay, click);
        Kit.Button("settings", Title, 0, -100, "settings", click);
        // The shop button sits inside the group "shopButtons", which MathForKids later finds by
        // that name and moves as one piece.
        app.showShopButtonGroup = Kit.Obj("shopButtons", Title, 0, -200);
        Kit.Button("showShop", app.showShopButtonGroup, 0, 0, "showShop", click);
        // The two tables stand either side of centre, all-time at x -300 and today's at x 300,
        // with the label object "hiscoresLabel" between them at y -300.
        app.everHiScores = HiScores("ever", "best", -300);
        app.todayHiScores = HiScores("today", "today", 300);
        Kit.Obj("hiscoresLabel", Title, 0, -300).AddComponent<TMPro.TextMeshPro>().gameObject.AddComponent<HiScoresBoss>();

        // The three counter labels run along the top of the play screen at y 360. The round
        // label's mask is "level #levelNo", while the timer and points labels use "0".
        Kit.Label("timerText", Play, -400, 360, app.timer, "0");
        Kit.Label("pointsText", Play, 0, 360, app.points, "0");
        Kit.Label("roundText", Play, 400, 360, app.round, "level #levelNo");
        Kit.Button("pause", Play, 450, -360, "pause", click);
        // goToMenu and newGame both get a switcher that is set for a failed game. Only goToMenu is
        // also set for a paused game, because newGame's tapEvent is App.startNewGame, which fails
        // the comparison.
        foreach (Touchable icon in new[] { Kit.Button("goToMenu", Play, -150, -360, "goToMenu", click), Kit.Button("newGame", Play, 150, -360, App.startNewGame, click) })
        {
            AppStateIconSwitcher s = icon.gameObject.AddComponent<AppStateIconSwitcher>();
            s.onGameFailed = true;
            s.onGamePaused = icon.tapEvent == "goToMenu";
        }
        // The timer bar sits just under the timer label, at the same x of -400.
        GameObject bar = Kit.Obj("timerLine", Play, -400, 320);
        bar.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("timerLine");
        bar.AddComponent<TimerLine>().horizontal = true;
        // These are empty parents found by name. Clock and Match emit into "workArea".
        Kit.Obj("workArea", Play);
        Kit.Obj("actors", Play);
        Kit.Obj(Sage.sageStuffGoName, Play);

        // Music gets its own AudioSource on "backgroundMusic" under Root. Effects play through the
        // AudioSource added to the app object.
        GameObject music = Kit.Obj(AudioManager.BACKGROUND_MUSIC, Root);
        music.AddComponent<AudioSource>();
        app.audioManager = new AudioManager { musicAudioSource = music, fxAudioSource = appGo, musicOn = Kit.Sprite("musicOn"), musicOff = Kit.Sprite("musicOff") };
        Kit.Button("musicSwitch", Settings, -150, 0, "musicSwitch", click);
        // The music icon sits 80 units above the musicSwitch button, at the same x, with a
        // SpriteRenderer that has no sprite yet.
        Kit.Obj("iconMusic", Settings, -150, 80).AddComponent<SpriteRenderer>();
        Kit.Button("soundsSwitch", Settings, 150, 0, "soundsSwitch", click);
        Kit.Button("menu", Settings, 0, -150, "menu", click);

        Kit.Text("paused", Pause, 0, 100, "#paused");
        // Resume's tap event is the play screen's name, so tapping it goes back to play.
        Kit.Button("resume", Pause, 0, 0, OneScreen.screenPlay, click);
        Kit.Button("menu", Pause, 0, -100, "menu", click);

        // The shop buttons stack downward 100 units apart: removeAds at 200, buyFullVersion at
        // 100, rateMe at 0, moreApps at -100 and menu at -200. Each button's tap event equals its
        // name.
        string[] shop = { "removeAds", "buyFullVersion", "rateMe", "moreApps", "menu" };
        for (int i = 0; i < shop.Length; i++) Kit.Button(shop[i], Shop, 0, 200 - 100 * i, shop[i], click);

        sage.language = "en";
        sage.fullVersionItems = new List<string>();
        sage.deployment = new SageDeployment { hasFullVersion = true, bundleIdentifier = "example.games" };
        // The skin's pauseScreen is the same Pause object created above.
        sage.sageSkin = new SageSkin
        {
            pauseScreen = Pause,
            sounds = new SageSounds { backgroundMusics = new[] { Kit.Clip("music") }, gameOver = Kit.Clip("gameOver"), levelStarted = Kit.Clip("levelStarted") }
        };
        sage.sagePrefabs = new SagePrefabs { roundComplete = Kit.Clip("roundComplete") };
        sage.sageColors = new SageColors { answerPredefined = Color.cyan };
        sage.balloonsParams = new BalloonsParams();
        return sage;
    }

    /// <summary>The main camera, and the empty "app" object that the scene's own components go on.</summary>
    public static GameObject CameraAndApp()
    {
        // The camera stands at z -10 in front of the screens at z 0. An orthographic size of 400
        // shows 800 world units vertically.
        GameObject cam = Kit.Obj("Main Camera", null, 0, 0, -10);
        cam.AddComponent<Camera>().orthographicSize = 400;
        cam.AddComponent<AudioSource>();
        // The "app" object has no parent and sits at the origin.
        return Kit.Obj("app");
    }

    /// <summary>A hi-score table of three rows, each a counter shown on the title screen.</summary>
    static LmsHiScores HiScores(string keyPrefix, string label, float x)
    {
        // The table's object lives under Root and is named from the prefix, for example
        // "everHiScores".
        LmsHiScores table = Kit.Obj(keyPrefix + "HiScores", Root).AddComponent<LmsHiScores>();
        table.keyPrefix = keyPrefix;
        table.rows = new List<LmsHiScore>();
        // Three rows are built. For the "ever" prefix, counters ever1..ever3 go under the table,
        // and labels best1..best3 go on Title at y 70, 40 and 10 (100 - 30·i).
        for (int i = 1; i <= 3; i++)
        {
            Counter points = Kit.Obj(keyPrefix + i, table.gameObject).AddComponent<Counter>();
            Kit.Label(label + i, Title, x, 100 - 30 * i, points, "#value");
            table.rows.Add(new LmsHiScore { points = points });
        }
        return table;
    }

    static Counter NewCounter(string name, Counter.TickingMode mode, App.State working, string action)
    {
        Counter c = Kit.Obj(name, Root).AddComponent<Counter>();
        // Both the initial and the current ticking mode get the same value, so the counter starts
        // in the mode it was built with.
        c.initialTickingMode = mode;
        c.tickingMode = mode;
        c.workingState = working;
        c.actionOnElapsed = action;
        return c;
    }
}
