/*
 * Runs a pair-matching round. CreateRoundPieces lays out a grid of toys from one emitter and gives
 * each consecutive two the same sprite, then covers each toy, shuffles the cover positions and
 * moves every toy under its cover. OnTileTouch reveals up to two tiles, then starts a one-second
 * countdown on App.app.switchToNextLevel tagged "afterFound" or "afterNotFound". OnTimerElapsed
 * routes that tag to FoundAPair or NotFoundPair, and both end in SetZeroOpened so the next two
 * touches can start. The round is complete once the toy emitter reports all items returned.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class MemorySageSkin
{
    public GameObject toyEmitterPrefab;
    public GameObject tileCoverEmitterPrefab;
}

public class MemorySage : Sage {

	public MemorySageSkin skin = null;

	[HideInInspector]	public Emitter toyEmitter;
	[HideInInspector]	public Emitter coversEmitter;
	public int coveredCount = 0;
	public MemoryToy firstOpenedTile;
	public MemoryToy secondOpenedTile;
	/// <summary>
	/// Amounts passed to SetValueToAdd: points for a match, points for a repeated miss, and seconds
	/// added to the timer for a match.
	/// </summary>
	private static float correctBonusPoint = 20;
	private static float incorrectBonusPoint = -2;
	private static float correctBonusTime = 5;

	public override void OnTimerElapsed(Counter c){
		// These tags must equal the strings OnTileTouch passes to StartActionCountdown.
		if("afterFound".Equals(c.actionOnElapsed)){
			FoundAPair();
		}
		if("afterNotFound".Equals(c.actionOnElapsed)){
			NotFoundPair();
		}
	}

	internal void OnTileTouch (MemoryCover cover)
	{
		// Once two tiles are open, touches are ignored until a countdown handler resets the state,
		// and touching an already opened tile does nothing.
		if(coveredCount > 1) return;
		if(cover.coveredTile == firstOpenedTile || cover.coveredTile == secondOpenedTile) return;

		App.app.audio.PlayOneShot(App.app.lms.sounds.correctAnswer);
		Fxy.ThrowOut(cover.emittedGo);
		// The first touch only records its tile; the second compares picture names and picks the
		// countdown tag.
		if(coveredCount == 0)
		{
			coveredCount ++;
			firstOpenedTile = cover.coveredTile;
			return;
		}
		else
		{
			coveredCount ++;
			secondOpenedTile = cover.coveredTile;
			if(firstOpenedTile.pictureName.Equals(secondOpenedTile.pictureName)){
				App.app.switchToNextLevel.StartActionCountdown("afterFound",1f);
			}else{
				App.app.switchToNextLevel.StartActionCountdown("afterNotFound",1f);
			}
		}
	}

	private void SetZeroOpened ()
	{
		coveredCount = 0;
		firstOpenedTile = null;
		secondOpenedTile = null;
	}

	private void FoundAPair ()
	{
		// Matched toys go back to their emitter, which is what IsRoundCompleted later counts.
		balloonsParams.FireworkFromSprite(firstOpenedTile.gameObject, 5);
		balloonsParams.FireworkFromSprite(secondOpenedTile.gameObject, 5);
		firstOpenedTile.emittedGo.BackToEmitter();
		secondOpenedTile.emittedGo.BackToEmitter();
		App.PlayOneShot(App.app.lms.sounds.correctMatch);
		App.app.points.SetValueToAdd(correctBonusPoint,false);
		App.app.timer.SetValueToAdd(correctBonusTime,false);
		SetZeroOpened();
		CheckRoundState();
	}

	private void NotFoundPair ()
	{
		// openedCount counts failed reveals per tile, so the penalty starts on a tile's second
		// miss; for example, a first miss leaves 1 and no penalty, and a second miss makes 2 and
		// subtracts 2 points.
		firstOpenedTile.openedCount ++;
		if(firstOpenedTile.openedCount > 1){
			App.app.points.SetValueToAdd(incorrectBonusPoint,false);
		}
		secondOpenedTile.openedCount ++;
		if(secondOpenedTile.openedCount > 1){
			App.app.points.SetValueToAdd(incorrectBonusPoint,false);
		}
		ThrowInCoverForTile (firstOpenedTile);
		ThrowInCoverForTile (secondOpenedTile);
		SetZeroOpened();
	}

	private void ThrowInCoverForTile (MemoryToy tile)
	{
		// Covers come from the shared pool and are placed at the tile's world position before
		// being thrown in.
		var coverEmittedGo = coversEmitter.GetOne();
		MemoryCover cover = coverEmittedGo.GetComponent(typeof(MemoryCover)) as MemoryCover;
		cover.coveredTile = tile;
		cover.gameObject.GetComponent<SpriteRenderer>().sprite = CoverForLevel();
		Go.SetXY(cover.gameObject, tile.gameObject.transform.position);
		Fxy.ThrowIn(cover.gameObject,Fxy.GetAngleDeltaPos(cover.gameObject));
	}

	public Sprite CoverForLevel ()
	{
		// currentLevel modulo 3 picks one of three cover sprites, so level 4 uses index 1.
		return coversEmitter.spritesPrefabs[0].sprites[currentLevel % 3];
	}

	public override void CreateSageGameObjects ()
	{
		base.CreateSageGameObjects();
		this.toyEmitter = GameObject.Find("memoryToyEmitter").GetComponent<Emitter>();
		this.coversEmitter = GameObject.Find("memoryCoverEmitter").GetComponent<Emitter>();
	}

	public override void CreateRoundPieces(int level)
	{
		toyEmitter.ensureReloadSprites();
		coversEmitter.ensureReloadSprites();
		toyEmitter.AllBackToPool();
		coversEmitter.AllBackToPool();
		coveredCount = 0;
		SetWorkAreaYPositionBasedIfBannerExists();
		Vector2 rowCol = RowCol(level);
		Sprite pairSprite = null;

		IList<MemoryToy> toys = new List<MemoryToy>();
		IList<MemoryCover> covers = new List<MemoryCover>();
		IList<GameObject> pileOfCovers = new List<GameObject>();

		// Starting at -1 makes the first toy's counter 0, so a sprite is drawn before pairSprite
		// is used. A new sprite comes on each even counter, so toys 0 and 1, then 2 and 3, share
		// one. Every size from RowCol has an even tile count.
		int counter = -1;
		for (int row = 0; row < rowCol.x; row++)
		{
			for (int col=0; col < rowCol.y; col++)
			{
				counter++;
				if (counter % 2 == 0) {
					pairSprite = this.toyEmitter.sprites.Random();
				}
				var toyGo = this.toyEmitter.GetOne().gameObject;
				TableLayoutManager.SetPosition_Deprecated(toyGo, col, row, (int) rowCol.x, (int) rowCol.y , 120);
				var toy = toyGo.GetComponent(typeof(MemoryToy)) as MemoryToy;
				toy.Clear();
				toys.Add(toy);
				toy.pictureName = pairSprite.name;
				toy.GetComponent<SpriteRenderer>().sprite = pairSprite;

				var coverGo = coversEmitter.GetOne().gameObject;
				var cover = coverGo.GetComponent(typeof(MemoryCover)) as MemoryCover;
				Go.SetCollidorEnable(coverGo, true);
				pileOfCovers.Add(coverGo);
				covers.Add(cover);
				cover.coveredTile = toy;
				cover.GetComponent<SpriteRenderer>().sprite = CoverForLevel();
				Go.SetZ(coverGo, -1);

				TableLayoutManager.SetPosition_Deprecated(coverGo, col, row,  (int) rowCol.x, (int) rowCol.y , 120);
			}
		}

		// Only the covers are shuffled; the loop below then moves each toy to its cover's
		// position, so pairs are scattered while every cover still hides its own toy.
		Randomizer.ShufflePositions(pileOfCovers);

		foreach (MemoryCover inner in covers)
		{
			Go.SetLocalXY(inner.coveredTile.gameObject, inner.transform.localPosition.x, inner.transform.localPosition.y);
		}
	}

	private Vector2 RowCol(int level)
	{
		// Each size lasts three levels, with x as rows and y as columns; for example, level 7
		// gives 7/3 = 2, a 4x3 grid of 12 tiles. Sizes past step 5 grow only when
		// App.FastCheckFullVersion() is true.
		level = level / 3;
		switch (level) {
		case 0:
			return new Vector2(3,2);
		case 1:
			return new Vector2(4,2);
		case 2:
			return new Vector2(4,3);
		case 3:
			return new Vector2(4,4);
		case 4:
			return new Vector2(5,4);
		case 5:
			return new Vector2(6,5);
		default:
			if (App.FastCheckFullVersion())
			{
				switch (level) {
				case 6:
					return new Vector2(6,5);
				case 7:
					return new Vector2(8,4);
				default:
					return new Vector2(8,5);
				}
			} else {
				return new Vector2(6,5);
			}
		}
	}

	public override int  LevelsCount() {
		return 20000;
	}

	public override bool  LevelSuccessed()
	{
		return true;
    }

	public override bool IsRoundCompleted()
	{
		// Toys return to the emitter only through FoundAPair, so this holds once every pair is
		// matched during play.
		return (App.app.state == App.State.GameInProgress)
	        && toyEmitter.counts.AllRoundHasBeenBacked();
    }
}
