/*
 * Runs the second maze game. CreateRoundPieces prepares the level, picks spaced turners, builds
 * walls and turner objects, lets every Starter populate the grid, and then lays out the pre-level
 * info screen. OnStartLevel builds the round under the play camera, switches to the level-info
 * screen, and schedules ShowLevelScreen. Achievement words trigger an extra life, ghost mode or
 * the cage, and the cage can spawn one superbonus worth LevelOrd() times 300.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Random = UnityEngine.Random;
using TMPro;

public class Maze2Sage : Sage
{
    public MazeSkin mazeSkin;
    public MazeGrid grid;
    /// <summary>
    /// Assigned in Init from a component on the same object.
    /// </summary>
    public Maze2EnemyStarter enemyStarter;
    public Maze2Skin maze2skin;
    public Maze2Hero currentHero;
    private int    heroDefaultCellIx;
    /// <summary>
    /// Event name that OnEvent consumes to make a hero visible and touchable.
    /// </summary>
    public static string heroReady = "heroReady";

    /// <summary>
    /// Shuffles the candidates, then greedily accepts the front one and applies its walls. Any
    /// remaining candidate within one corridorSize of it, or whose DotsStillOk fails after the new
    /// walls, is discarded. With corridor 20, a candidate 20 away is dropped and one 20.1 away is
    /// kept.
    /// </summary>
    public void CheckTurners()
    {
        int maxTurners = 225;
        Randomizer.ShuffleList<MazeTurner>(ref grid.candidateTurners);
        while(grid.candidateTurners.Count > 0)
        {
            // The cap counts turners already in grid.turners, not just those added in this call.
            if(grid.turners.Count == maxTurners) break;

            MazeTurner turner = grid.candidateTurners[0];
            grid.candidateTurners.RemoveAt(0);
            turner.SetWalls();
            grid.turners.Add(turner);
            int i = 0;
            while(i < grid.candidateTurners.Count)
            {
                MazeTurner candidate = grid.candidateTurners[i];
                float dist = (candidate.localPosition - turner.localPosition).magnitude;
                bool isDist = dist <= grid.corridorSize;
                bool discard = ! candidate.DotsStillOk() || isDist;
                if(discard)
                {
                    grid.candidateTurners.Remove(candidate);
                }
                else
                {
                    // The index advances only for kept candidates, because Remove shifts the
                    // following items down into slot i.
                    i++;
                }
            }
        }
    }

    /// <summary>
    /// A lookup by the name "superbonus" keeps the count at one; the bonus sits in the middle-up
    /// cell.
    /// </summary>
    public void AddSuperbonus()
    {
        if(GameObject.Find("superbonus") != null)
        {
            return;
        }
        MazeCell mc = grid.MiddleUpCell();
        GameObject s = AddRoundActor("superbonus", maze2skin.superbonus, mc.cellPos());
        s.GetComponent<Bonus>().points = SuperbonusPoints();
        SetSpriteForSuperbouns(s);
    }

    /// <summary>
    /// Static factor, so with LevelOrd() 4 the superbonus is worth 1200 points.
    /// </summary>
    public static float superbonusPointFactor = 300;
    public float SuperbonusPoints()
    {
        return LevelOrd()*superbonusPointFactor;
    }

    public void SetSpriteForSuperbouns(GameObject go)
    {
        // Cycles through the sprites by level: with 5 sprites, level 7 uses index 2; an empty list
        // makes the modulo throw DivideByZeroException.
        int superbouns_ix = currentLevel % maze2skin.superbonusSprites.Count;
        go.GetComponent<SpriteRenderer>().sprite = maze2skin.superbonusSprites[superbouns_ix];
    }

    /// <summary>
    /// Matching ignores case, and an unmatched word does nothing.
    /// </summary>
    public void OnExtra(AchievementWord word)
    {
        if("life".Equals(word.word.ToLower()))
        {
            OnExtraLife();
        }
        if("ghost".Equals(word.word.ToLower()))
        {
            OnGhost();
        }
        if("cage".Equals(word.word.ToLower()))
        {
            OnCage();
        }
    }
    /// <summary>
    /// The superbonus appears only if some enemy is waiting; GetComponentsInChildren without true
    /// reaches only active enemies.
    /// </summary>
    public void OnCage()
    {
        if(Maze2Enemy1.WaitingEnemiesCount() > 0)
        {
            AddSuperbonus();
        }
        GameObject wa = GameObject.Find("workArea");
        foreach(Maze2Enemy1 e in wa.GetComponentsInChildren<Maze2Enemy1>())
        {
            e.GoToCage();
        }
    }
    public void OnGhost()
    {
        currentHero.fxGhost.SetEnable(true);
    }

    /// <summary>
    /// The starter is asked for a hero based on the current count in "infoHeroes". The new hero is
    /// moved to the current hero's position and then flies back to its own slot over 1 second with
    /// rotate tricks.
    /// </summary>
    public void OnExtraLife()
    {

        Debug.Log("OnExtraLife() "+currentHero.name);
        int heroCount = GameObject.Find("infoHeroes").GetComponentsInChildren<Maze2Hero>().Length;
        GameObject newHero = App.app.rootGo.GetComponentInChildren<Maze2HeroStarter>().GetNewHero(heroCount);
        Vector3 goal = newHero.transform.position;
        newHero.transform.position = currentHero.transform.position;
        Tweeny t = Fxy.MoveGlobal(newHero, goal, 1f, false);
        t.withRotateTricks = 2;

    }
	/// <summary>
	/// Pieces are rebuilt while the play screen is active, then the camera moves to the info
	/// screen. The 2 second event is only scheduled while the application is playing.
	/// </summary>
	public override void OnStartLevel() {
		OneScreen.SetCameraAtScreen(OneScreen.screenPlay);
		RecreateRoundPieces(currentLevel, true, true);
		OneScreen.SetCameraAtScreen("screenLevelInfo");
		App.app.state = App.State.GameLevelSplashScreenShowing;
	
		if(Application.isPlaying)
		{
			eventTrigger.AddEventTrigger("ShowLevelScreen", 2f);
		}
	}

	public override bool LevelSuccessed()
	{
		return true;
	}
	public override bool IsRoundCompleted()
	{
		return Bonus.BonusesCount() <= 0;
	}
    public override int LevelsCount ()
    {
		return 20000;
    }

    /// <summary>
    /// Exits quietly if the info screen is absent. Round-level objects left on it are thrown out,
    /// then each Starter's sprites are centred in one row using infoScreenSpriteGap, keeping their
    /// z. Last, the superbonus sprite and its points for this level are shown.
    /// </summary>
    public void PreparePrelevelScreen()
    {
        GameObject ls = GameObject.Find("screenLevelInfo");
        if(ls == null) return;
        foreach(SageGo g in ls.GetComponentsInChildren<SageGo>())
        {
            if(g != null && g.liveLevel == SageGo.LiveLevel.Round)
                Fxy.ThrowOut(g.gameObject, true);
        }
        foreach(Starter s in App.app.rootGo.GetComponentsInChildren<Starter>(true))
        {
            IList<GameObject> spr = s.PrelevelSprites();
            int i = 0;
            foreach(GameObject sp in spr)
            {
                float x = VectorUtil.GetXForCentralAlignment(i, spr.Count, infoScreenSpriteGap);
                sp.transform.localPosition = new Vector3(x, 0, sp.transform.position.z);
                i++;
            }
            
        }
        SetSpriteForSuperbouns(GameObject.Find("prelevelSuperbonusGo"));
        GameObject.Find("prelevelSuperbonusPointsGo").GetComponent<TextMeshPro>().text = SuperbonusPoints().ToString();
    }
    /// <summary>
    /// Turners are chosen before walls and turner objects are created, and the Starters run after
    /// all of them, so they get a finished grid.
    /// </summary>
    public override void CreateRoundPieces(int level) {
        SetWorkAreaYPositionBasedIfBannerExists();
		App.Init();
		sageEmitters.general.ensureReloadSprites();
        LevelTool.PrepareLevel();
        CheckTurners();

        CreateWalls("walls"); 
        AddTurners();
        foreach(Starter s in App.app.rootGo.GetComponentsInChildren<Starter>(true))
        {
            s.OnLevelStarted(grid);
        }
        PreparePrelevelScreen();
    }

	public override void Init() {
        base.Init();
        enemyStarter = GetComponent<Maze2EnemyStarter>();
	}

	/// <summary>
	/// heroReady is handled fully here and never reaches the base handler.
	/// </summary>
	public override void OnEvent(GameObject go, string name)
	{
		if(heroReady.Equals(name))
		{
			Go.SetAlpha(go, 1);
			go.GetComponent<Touchable>().enabled = true;
			return; 
		}
		base.OnEvent(go, name);
	}


    /// <summary>
    /// Wraps Fxy.AddToArena with Round liveness under the named parent.
    /// </summary>
    public GameObject AddToWork(string parentName, GameObject prefab, string name, Vector3 localPos)
    {
        return Fxy.AddToArena(SageGo.LiveLevel.Round, prefab, name, localPos, parentName);
    }

    public GameObject AddToWork(string parentName, GameObject prefab, string name, Vector3 localPos, Vector3 localScale)
    {

        GameObject ret = Fxy.AddToArena(SageGo.LiveLevel.Round, prefab, name, localPos, parentName);
        ret.transform.localScale = localScale;
        return ret;
    }

    /// <summary>
    /// Each turner takes z from the prefab and is named "turn" plus the index of its cell2.
    /// </summary>
    public void AddTurners()
    {
        foreach(MazeTurner mtu in grid.turners)
        {
            Vector3 localPos = new Vector3(mtu.localPosition.x, mtu.localPosition.y, maze2skin.turnerPoint.transform.position.z);
            GameObject go = AddToWork("mazeTurners", maze2skin.turnerPoint, "turn" + mtu.cell2.Index, localPos);
            Turner tur = go.GetComponentInChildren<Turner>();
            tur.SetTurnerData(mtu);
        }
    }
    /// <summary>
    /// Uses the same once-per-shared-wall rule as the Maze1 version, but creates pieces through
    /// AddToWork with explicit scale.
    /// </summary>
    public void CreateWalls(string parentName) {
        float halfCorridor = mazeSkin.mazeParams.corridorSize / 2;
        Vector3 deltaX = new Vector3(halfCorridor, 0, 0);
        Vector3 deltaY = new Vector3(0, halfCorridor, 0);
        Vector3 extentsH = new Vector3(mazeSkin.mazeParams.corridorSize + mazeSkin.mazeParams.wallSize, mazeSkin.mazeParams.wallSize, 1);
        Vector3 extentsV = new Vector3(mazeSkin.mazeParams.wallSize, mazeSkin.mazeParams.corridorSize + mazeSkin.mazeParams.wallSize, 1);
		foreach (MazeCell cell in grid.CellArray)
        {
            Vector3 pos = cell.cellPos();
            string name = "[" + cell.Location.x + "," + cell.Location.y + "]";
            if (cell.IsWallRight())
            {
                AddToWork(parentName, mazeSkin.wallGo, name + 'E', pos + deltaX, extentsV);
            }
            if (cell.IsWallUp())
            {
                AddToWork(parentName, mazeSkin.wallGo, name + 'N', pos + deltaY, extentsH);
            }
            if (cell.IsWallDown())
            {
				if(cell.Location.y == 0)
				{
                    AddToWork(parentName, mazeSkin.wallGo, name + 'S', pos - deltaY, extentsH);
				}
            }
            if (cell.IsWallLeft())
            {
				if(cell.Location.x == 0)
                	AddToWork(parentName, mazeSkin.wallGo, name + 'W', pos - deltaX, extentsV);
            }
        }
    }
}

/// <summary>
/// Serializable so Unity can store it as an inspector field with the prefabs and superbonus
/// sprites; superbonusSprites must not be empty.
/// </summary>
[System.Serializable]
public class Maze2Skin
{
    public GameObject hero;
    public GameObject wallGo;
    public GameObject removedWallGo;
    public GameObject enemy1;
    public GameObject eatableDot;
    public GameObject ambush;
    public GameObject ambushInfo;
    public GameObject turnerPoint;
    public GameObject enemyWhite;
    public GameObject enemyGreen;
    public GameObject enemyYellow;
    public GameObject enemyRed;
    public GameObject superbonus;
    public List<Sprite> superbonusSprites;
}
