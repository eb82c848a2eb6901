/*
 * Sets up rounds of a ball game inside one arena box. Pools for bombs, food, end points, extra
 * time and a sack are prepared once. Each round places the hero near the bottom, adds walls and
 * restarts the emitters with counts derived from the level. Collecting enough food swaps the food
 * emitter for the end-point emitter, and collecting an end point completes the round.
 */
using UnityEngine;

public class HungryBallSage : Sage
{
	public static float wallWidth = 5;
	public GameObject jumpingHero;
	
	public GameObject arenaWallPrefab;

	
	public HungryBallHero hero;
	
	public int diamondsToEndPointEmit;

	static public int ile = 1000;

	override public void CreateSageGameObjects() {
		base.CreateSageGameObjects ();

		boxes.Add (SageGo.BoxForRound ("b0", new Vector3 (0, 0, 0), new Vector3 (arenaWidth, arenaHeight, 1)));

	    sageEmitters.bomb.PreparePool(5);
	    
	    sageEmitters.food .PreparePool(8);

		sageEmitters.endPoint.PreparePool (2);
		sageEmitters.extraTime.PreparePool (3);
		sageEmitters.sack.PreparePool (1);
	}
	
	override public void CreateRoundPieces(int level) {

		sageEmitters.food.ensureReloadSprites ();

		AddHeroAndWalls();
        
		// For example, level 3 needs 10 food items before the end point appears.
		diamondsToEndPointEmit = 4 + level * 2;
		
		sageEmitters.endPoint.ClearAndStop();
		sageEmitters.sack.ClearAndStop();


		sageEmitters.bomb.ClearAndPlay();
        // Levels 1 and 2 allow that many bombs. Above level 2 the cap is level mod 4 with a floor
        // of 2, so level 7 gives 3 and level 8 gives 2.
        if (level <= 2)
        {
            sageEmitters.bomb.maxParticles = level;
        }
        else
        {
            sageEmitters.bomb.maxParticles = Mathf.Max(2, level % 4);
        }
        
        
		sageEmitters.food.ClearAndPlay();

		sageEmitters.extraTime.ClearAndPlay();
		// Integer division: with 10 food items this gives 2.
		sageEmitters.extraTime.stopAfterCollected = diamondsToEndPointEmit / 10 + 1;
	}

	override public void AfterBonusCollected (Bonus b)
	{
		base.AfterBonusCollected (b);
		if (sageEmitters.food.counts.roundBacked >= diamondsToEndPointEmit) 
		{
			sageEmitters.food.Stop();
			sageEmitters.endPoint.Play();
		} 
		
		if (b.toCollect > 0) {
			hero.rigidbody.velocity = Vector3.zero;
		}
		
		if (sageEmitters.food.counts.roundBacked > 3 && Random.Range(0, 10) == 9) {
			sageEmitters.sack.Play();
		}
		
	}


	override public bool LevelSuccessed ()
	{
		return true;
	}
	
	override public bool IsRoundCompleted ()
	{
		return sageEmitters.endPoint.counts.roundBacked > 0;
	}

	
	void AddHeroAndWalls ()
	{
		
		float heroStartYSlack = 18;
		
		float HalfOfVirtualBoxHeight = boxes[0].area.y / 2; 
		
		float posX = 0;
		float posY = -HalfOfVirtualBoxHeight + wallWidth + heroStartYSlack;
		
		hero = AddHero(new Vector3(posX,posY,0));
		
        ArenaBuilder.AddWalls(boxes[0], arenaWallPrefab, wallWidth);
	}
	
	
	HungryBallHero AddHero (Vector2 localPos)
	{
		GameObject hero = Fxy.ThrowInRoundSageGo(boxes[0].name, jumpingHero, localPos);
		return (HungryBallHero)hero.GetComponent(typeof(HungryBallHero));
	}
	
	public override int LevelsCount(){
		return 2000;
	}

}
