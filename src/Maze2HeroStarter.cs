/*
 * Manages the hero lives: each life is a hero object parked in a row under parentGo, and the hero
 * in play sits under actors. A new game destroys every hero and creates livesCount fresh ones.
 * Each level start moves heroes from actors back into the row, then sends the enabled one nearest
 * to mazeGo into the maze. When a hero hits an enemy, it is destroyed and the enemies are rebuilt;
 * the next nearest hero enters, or the game ends if none is left.
 */
using UnityEngine;
using System.Collections.Generic;

public class Maze2HeroStarter : Starter
  {
    public static int columnsForLives = 5;

    public int livesCount = 5;

    public GameObject parentGo;

    private Maze2Sage sage;

    /// <summary>
    /// Static counter that gives each hero a distinct name (hero100, hero101 and so on) and keeps
    /// counting across games.
    /// </summary>
    private static int heroNo=100;

    public void OnHeroMeetEnemy(Maze2Hero maze2Hero, Bonus b, bool toDisable)
    {
      if (maze2Hero.fxGhost.enabled)//this hero is ghost now
        return;

      if (toDisable)
        b.gameObject.SetActive(false);

      App.app.audio.PlayOneShot(b.collectedSound);
      Maze2EnemyStarter.RecreateAllEnemies();

      // The dying hero sits under actors, not parentGo, so the following search does not find it.
      Go.DestroyGameObject(maze2Hero.gameObject);

      TryStartNextHero();
    }

  public void PrepareForNewGame() {
    foreach (Maze2Hero hero in App.app.rootGo.GetComponentsInChildren<Maze2Hero>()) {
      // Disabled first, so GetNearestHero, which skips disabled heroes, ignores these even while
      // they are still present.
      hero.enabled = false;
      Go.DestroyGameObject(hero.gameObject);
    }
    for (int i = 0; i < livesCount; i++) {
      GetNewHero(i);
    }
  }

  /// <summary>
  /// Makes a waiting hero shown in the lives row, with touch and collider off until EnterPlay is called.
  /// </summary>
  public GameObject GetNewHero(int ord) {
        // Uses the sage field, which OnLevelStarted sets, so this must not run before it.
        Vector3 local=LocalPosForHero(ord);

        GameObject hero = Fxy.AddToArena(SageGo.LiveLevel.Sage,
                                            sage.maze2skin.hero,
                                            "hero"+heroNo,
                                            local,
                                            parentGo.name);

        heroNo++;

       	Maze2Hero me=hero.GetComponent<Maze2Hero>();
		me.starter=this;

        Touchable t= hero.GetComponent<Touchable>();
		t.enabled=false;

		Go.SetCollidorEnable(hero,false);


        return hero;
    }

    public static Vector3 LocalPosForHero(int ord)
    {
        // Clamp: with 5 columns, ord 7 becomes 4, so extra lives stack on the last slot.
        if (ord >= columnsForLives)
        {
            ord = columnsForLives - 1;
        }

        float width = 50.0F;
        float x= VectorUtil.GetXForCentralAlignment(ord, columnsForLives, width);
    
        return new Vector3(x, 0,(App.app.sage as Maze2Sage).maze2skin.hero.transform.position.z) ;
    }

    public void TryStartNextHero() {
      Maze2Hero nextHero=GetNearestHero();
      if (nextHero==null) {
       sage.GameOver();
        return;
      }
      nextHero.EnterPlay();
    }

  public Maze2Hero GetNearestHero() {
    Maze2Hero nearest=null;
    float nearestDistance=float.PositiveInfinity;
    Vector3 mazeGoPosition=GameObject.Find("mazeGo").transform.position;
    foreach (Maze2Hero hero in parentGo.GetComponentsInChildren<Maze2Hero>()) {
      if (!hero.enabled)
        continue;
      float distance = (mazeGoPosition-hero.transform.position).magnitude;
      if (distance<nearestDistance) {
        nearestDistance = distance;
        nearest = hero;
      }
    }
    return nearest;
  }
  public override void OnLevelStarted(MazeGrid grid) {
     sage = App.app.sage as Maze2Sage;

    
    if (sage.currentLevel==0)
      PrepareForNewGame();

        // The hero's start cell is taken off the free list.
        sage.grid.freeCells.Remove(sage.grid.MiddleDownCell());
    
      if (sage.currentLevel>0)
       CleanActors();

		TryStartNextHero();
	}

  public void CleanActors() {
        Debug.Log("CleanActors");
    foreach( Maze2Hero hero in GameObject.Find("actors").GetComponentsInChildren<Maze2Hero>()) {
              Debug.Log("CleanActors for "+hero);
      hero.transform.parent=this.parentGo.transform;
    }

  }
 
  // Use this for initialization
  void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        
		}
  }
