/*
 * Drives one hero piece. EnterPlay moves a waiting hero from the lives row into the maze at the
 * grid's middle-down cell and turns on touch and collision. Its trigger handler sorts touched
 * bonuses into enemies, harmful bonuses and positive ones; it hands the first two kinds to the
 * starter and the last to the sage.
 */
using UnityEngine;
using TMPro;

public class Maze2Hero : MonoBehaviour
{

  public FxGhost fxGhost;
  public Maze2HeroStarter starter;
  public void EnterPlay() {
        Maze2Sage sage = App.app.sage as Maze2Sage;
        sage.currentHero = this;
    MazeDriverB driver=GetComponent<MazeDriverB>();
		driver.grid=sage.grid;
		driver.currentCell=sage.grid.MiddleDownCell();
		gameObject.transform.parent=GameObject.Find("actors").transform;
    transform.localPosition=driver.currentCell.cellPos();
        Go.SetLocalZ(gameObject, sage.maze2skin.hero.transform.position.z);
    
		
		Go.Destroy(GetComponent<Tweeny>());
		
		Touchable t= GetComponent<Touchable>();
		
		t.enabled=true;
		Go.SetCollidorEnable(gameObject,true);
    if (fxGhost)
      fxGhost.SetEnable(false);
    }
        
   
	public void  OnTriggerEnter2D(Collider2D other) {
        Maze2Sage sage = App.app.sage as Maze2Sage;
        if (App.app.state != App.State.GameInProgress)
			return;
		
		Bonus b=other.gameObject.GetComponent<Bonus>();
		if (b==null)
			return;
	
		Maze2Enemy1 enemy=other.gameObject.GetComponent<Maze2Enemy1>();
		
		// Checked before energy, so an enemy is never deactivated here and never counts as
		// positive.
		if (enemy!=null) {
      starter.OnHeroMeetEnemy(this,b,false);
      return;
		}

		
    if (b.energy<0) {
       starter.OnHeroMeetEnemy(this,b,true);
			return;
		}

		App.app.sage.OnPositiveBonusMeet(b);
		
		//before destroy
		if (b.createOnCollectPb) {
			GameObject pb=Go.InstantiateFromPrefab(b.createOnCollectPb,"actors");
			
			pb.transform.position=b.transform.position;
			Tweeny tween= pb.GetComponent<Tweeny>();
			
			tween.SetGlobalPosition(b.transform.position);
        pb.GetComponent<TextMeshPro>().text=sage.SuperbonusPoints().ToString();
    }
		
  }


  void Awake() {
      // FxGhost starts off; while it is enabled, the starter ignores enemy hits.
      fxGhost = GetComponent<FxGhost>();
      GetComponent<FxGhost>().enabled = false;
  }
  // Use this for initialization
  void Start () {
        
	}
	
	// Update is called once per frame
	
    void Update () {
	  
	}
}
