/*
 * A Sage for the tile-puzzle game. Awake builds a 64 by 64 TileLevel from the Units in the scene
 * and starts the countdown timer. Reaching the exit or running out of time reloads the current
 * scene, after which OnLevelWasLoaded points App back at this Sage.
 */
using UnityEngine;
using System;

public class RiddlerSage : Sage
{
    public RiddlerSkin skin;
    public TileLevel tileLevel;
    public bool ended = false;

    public override void OnTimerElapsed(Counter c)
    {
        if ("timeOver".Equals(c.actionOnElapsed))
        {
            RiddlerNewGame();
        }
    }

    private void RiddlerNewGame()
    {
        App.app.audio.PlayOneShot(App.app.sage.sageSkin.sounds.gameOver);
        // On time over, the state becomes failed, then the scene reload rebuilds the whole level.
        App.app.state = App.State.GameFailed;
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void Awake()
    {
        tileLevel = new TileLevel(64, 64);
        tileLevel.ReadScene();
        App.app.state = App.State.GameInProgress;
        App.app.timer.tickingMode = Counter.TickingMode.DecreasingByTime;
        ended = false;
    }

    public void Update()
    {             
    }

	/// <summary>
	/// Tile size in local units, with halfStep as the offset from a tile's corner to its centre;
	/// TileLevel converts between addresses and positions with both.
	/// </summary>
	public static float step = 64;
	public static float halfStep = 32;
	
    /// <summary>
    /// After a scene reload, App.app is found again and re-pointed at this Sage, and the game
    /// restarts with points reset.
    /// </summary>
    public void OnLevelWasLoaded(int level)
    {                
        App.app = (App)GameObject.Find("app").GetComponent(typeof(App));
        App.app.sage = this;
        App.app.state = App.State.GameInProgress;
        App.app.timer.tickingMode = Counter.TickingMode.DecreasingByTime;
        App.app.points.Restart();
    }

    public override int LevelsCount()
    {
        return 20000;
    }

    public override bool LevelSuccessed()
    {
        // Always true, so a "switchToNextLevel" timer always moves App on to the next round.
        return true;
    }

    public override void AfterBonusCollected(Bonus b)
    {
        Unit u = b.GetComponent(typeof(Unit)) as Unit;
        // Only a collected Exit ends the round, by setting ended and reloading the scene.
        if (u.type == Unit.Type.Exit)
        {
            ended = true;
            Application.LoadLevel(Application.loadedLevelName);
        }
    }

    public override bool IsRoundCompleted()
    {
        return ended;
    }

    public override void CreateSageGameObjects()
    {
	}

    public override void CreateRoundPieces(int level)
    {
    }
}
