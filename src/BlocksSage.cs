/*
 * Runs the block-building screen: it builds a palette of tool blocks and colour choosers under
 * "toolBox", answers taps for puzzle browsing, starting a level and switching colour, and judges
 * blocks that the player drags out. A dragged block is a duplicate of a tool block. When it is
 * released it is matched against the nearest unfinished preview block. Each correct match lowers
 * howMuch, until IsRoundCompleted reports the round done.
 */
using System;
using UnityEngine;

public class BlocksSage: Sage
{
	public static string toRedChooserEventName = "toRed";
	public static string toGreenChooserEventName = "toGreen";
	public static string toBlueChooserEventName = "toBlue";
	public static string toYellowChooserEventName = "toYellow";
	public static string toBlackChooserEventName = "toBlack";
	public BlocksSageSkin skin;
	public static int i = 0;
	/// <summary>
	/// Pieces still to place: set by BlocksLevelBoss when a level loads, lowered in OnCorrectDrop
	/// and tested by IsRoundCompleted.
	/// </summary>
	public static int howMuch = 0;

	public override void CreateRoundPieces (int level)
	{
		SetWorkAreaYPositionBasedIfBannerExists();
		BlocksLevelBoss.SetLevel(level);
	}
	
	public override void OnTap(Touchable touchable)
	{
		if (touchable.IsTapEvent("nextPuzzle"))
		{
			// The level grows without limit here; SetLevel and CurrentPuzzleIsFree wrap it with a
			// modulo.
			currentLevel++;
			RecreateRoundPieces(currentLevel, true, true);
			return;
		}
		if (touchable.IsTapEvent("priorPuzzle"))
		{
			currentLevel--;	
			if (currentLevel < 0)
			{
				// Going below zero wraps to the last picture.
				currentLevel = BlocksLevelBoss.pictures.Count()-1;
			}
			RecreateRoundPieces(currentLevel, true, true);
			return;
		}
		if (touchable.IsTapEvent("startCurrentLevel"))
		{
			if(BlocksLevelBoss.CurrentPuzzleIsFree()){
				App.app.StartLevel(currentLevel);
			} else {
				// Locked puzzles open the shop instead of starting.
				OneScreen.ShowShop();
			}
			return;
		}
		if (touchable.IsTapEvent(toRedChooserEventName)) {
			SwitchToolTo(Block.BlockColor.red);
			return;
		}
		if (touchable.IsTapEvent(toGreenChooserEventName)) {
			SwitchToolTo(Block.BlockColor.green);
			return;
		}
		if (touchable.IsTapEvent(toBlueChooserEventName)) {
			SwitchToolTo(Block.BlockColor.blue);
			return;
		}
		if (touchable.IsTapEvent(toYellowChooserEventName)) {
			SwitchToolTo(Block.BlockColor.yellow);
			return;
		}
		if (touchable.IsTapEvent(toBlackChooserEventName)) {
			SwitchToolTo(Block.BlockColor.black);
			return;
		}
		base.OnTap(touchable);
	}
	
	private void SwitchToolTo(Block.BlockColor blockColor) {
		Block[] blocks = GameObject.FindObjectsOfType<Block>();
		foreach (Block block in blocks)
		{
			// Only palette blocks in the tool state are recoloured; dropped and preview blocks
			// keep their colour.
			if (block.state == Block.State.tool)
			{
				block.color = blockColor;
				block.Validate();
			}
		}
	}
	
	public override void Init ()
	{
		base.Init();
		// This must come before RecreateRoundPieces, because SetLevel reads the picture list and
		// the text object that CheckPictures sets up.
		BlocksLevelBoss.CheckPictures();
		AddPalette();
		RecreateRoundPieces(currentLevel, true, true);
	}
	
	/// <summary>
	/// The three block sizes, red at first, and a chooser for each colour, under "toolBox".
	/// </summary>
	private void AddPalette()
	{
		AddToolBlock(Block.BlockColor.red, Block.Kind.h1, -112, 40);
		AddToolBlock(Block.BlockColor.red, Block.Kind.h2, -32, 40);
		AddToolBlock(Block.BlockColor.red, Block.Kind.h3, 80, 40);
		string[] events = {toRedChooserEventName, toGreenChooserEventName, toBlueChooserEventName, toYellowChooserEventName, toBlackChooserEventName};
		for (int k = 0; k < events.Length; k++)
		{
			// (k - 2) * 64 gives x = -128, -64, 0, 64, 128, centring the five choosers on the
			// toolBox origin.
			AddColorChooserGo(events[k], (k - 2) * 64, -40);
		}
	}
	
	private void AddColorChooserGo(string tapEventName, float x, float y)
	{
		GameObject go = (GameObject)GameObject.Instantiate(skin.colorChooserPrefab);
		Touchable touchable = go.GetComponent<Touchable>();
		touchable.tapEvent = tapEventName;
		// Black is the fallback when the event name matches none of the chooser names.
		Material material = skin.chooserBlack;
		if (tapEventName.Equals(toRedChooserEventName))
			material = skin.chooserRed;
		if (tapEventName.Equals(toGreenChooserEventName))
			material = skin.chooserGreen;
		if (tapEventName.Equals(toBlueChooserEventName))
			material = skin.chooserBlue;
		if (tapEventName.Equals(toYellowChooserEventName))
			material = skin.chooserYellow;
		if (tapEventName.Equals(toBlackChooserEventName))
			material = skin.chooserBlack;
		
		touchable.renderer.sharedMaterial = material;
		
		Go.SetParentAtZero(touchable.gameObject, "toolBox");
		// This keeps the prefab's own local z after reparenting.
		Go.SetLocalZ(touchable.gameObject, skin.colorChooserPrefab.transform.localPosition.z);
		Go.SetLocalXY(touchable.gameObject, x, y);
	}
	
	private void AddToolBlock(Block.BlockColor blockColor, Block.Kind kind, float x, float y)
	{
		GameObject go = (GameObject)GameObject.Instantiate(skin.toolBlockPrefab);
		Block block = go.GetComponent<Block>();
		block.color = blockColor;
       	block.kind = kind;
		block.Validate();
		
		Go.SetParentAtZero(block.gameObject, "toolBox");
		Go.SetLocalXY(block.gameObject, x, y);
	}

	public override void OnDuplicate(GameObject original, Touchable touchable)
	{
		// The copy takes the original tool block's colour and kind and starts in the dragging
		// state.
		Block originalBlock = original.GetComponent<Block>();
		Block block = touchable.GetComponent<Block>();
		if (!block) return;	// nie działa dla zwykłych touchable
		
		block.state = Block.State.dragging;
		block.color = originalBlock.color;
		block.kind = originalBlock.kind;
		block.Validate();
		
		// Palette colliders stay off while the copy is dragged, and OnTouchUp turns them back on.
		SetToolBoxEnable(false);
		
		Go.SetParentGameObject(block.gameObject, "buildingBox");
		// The copy is lifted 60 units and moved -2 on z from the spot where it was duplicated.
		block.transform.position += new Vector3(0,60,-2);
	}
	
	public override void OnDragStep(Swip swip)
	{
		// The body moves by the delta between the last two touch positions, through the
		// Rigidbody2D rather than the transform.
		Vector3 translate = swip.lastPosition-swip.previousPosition;
		Rigidbody2D rigidbody2 = swip.touchable.gameObject.GetComponentInChildren<Rigidbody2D>();
		rigidbody2.MovePosition(rigidbody2.transform.position+translate);
	}

	public override void OnTouchUp(Swip swip)
	{
		Block block = swip.touchable.GetComponent<Block>();
		if (block == null) return;	// nie działa dla zwykłych touchable
		
		swip.touchable.isDragable = false;
		block.state = Block.State.dropped;
		block.GetComponent<SageGo>().liveLevel = SageGo.LiveLevel.Round;
		// With its rigidbody removed, the dropped block no longer responds to OnDragStep or to
		// physics.
		UnityEngine.Object.Destroy(block.GetComponent<Rigidbody2D>());
		
		Block patternBlock = GetPatternToDo(block);
		SetToolBoxEnable(true);
		
		// A drop counts only if a preview lies in range and both its colour and its kind match.
		bool droppedCorrect = (patternBlock != null) && (patternBlock.color==block.color) && (patternBlock.kind==block.kind);
		if (droppedCorrect)
		{
			OnCorrectDrop(block, patternBlock);
		}
		else
		{
			OnIncorrectDrop(block);
		}
	}
	
	public void OnIncorrectDrop(Block droppedBlock)
	{
		App.app.audio.PlayOneShot(skin.incorrectSound);
		Fxy.JustThrowOut(droppedBlock.gameObject);
	}
	
	public void OnCorrectDrop(Block droppedBlock, Block patternBlock)
	{
		// Clearing previewToDo stops GetPatternToDo from matching this pattern again, so each
		// pattern is counted once.
		patternBlock.previewToDo = false;
		howMuch--;
		Debug.Log("howMuch: "+howMuch);
		// This snaps the block to twice the pattern's local position, the same factor
		// GetPatternToDo measures against.
		droppedBlock.transform.localPosition = patternBlock.transform.localPosition * 2;
		App.app.audio.PlayOneShot(skin.correctSound);
		App.app.points.SetValueToAdd(10f, false);
		App.app.timer.SetValueToAdd(60f, false);
		balloonsParams.Fireworks2(droppedBlock.gameObject, skin.correctConfetti, 5);
		CheckRoundState();
	}
	
	public void SetToolBoxEnable(bool enabled)
	{
		Block[] blocks = GameObject.FindObjectsOfType<Block>();
		foreach (Block block in blocks)
		{
			if (block.state == Block.State.tool)
			{
				// The Block pass covers tool blocks; the Touchable pass below covers the colour
				// choosers under "toolBox".
				block.collider2D.enabled = enabled;
			}
		}
		
		Touchable[] touchables = GameObject.FindObjectsOfType<Touchable>();
		foreach (Touchable touchable in touchables)
		{
			// Root-level touchables have no parent, and reading its name would throw.
			if (touchable.transform.parent==null)
				continue;
			if ("toolBox".Equals(touchable.transform.parent.name) && touchable.collider2D!=null)
			{
				touchable.collider2D.enabled = enabled;	
			}
		}
	}
	
	public static Block GetPatternToDo(Block droppedBlock)
	{
		// Only patterns nearer than 16 units qualify, and the nearest wins. A pattern at (10,5)
		// targets (20,10): a block dropped at (28,10) is 8 away and matches, while one at (40,10)
		// is 20 away, so null is returned and the drop is incorrect.
		float minLength = 16;
		Block resultPattern = null;
		Block[] blocks = GameObject.FindObjectsOfType<Block>();
		foreach(Block pattern in blocks)
		{
			if (pattern.state == Block.State.preview && pattern.previewToDo)
			{
				float length = (new Vector2(pattern.transform.localPosition.x*2-droppedBlock.transform.localPosition.x, pattern.transform.localPosition.y*2-droppedBlock.transform.localPosition.y)).magnitude;
				if (length < minLength) 
				{
					minLength = length;
					resultPattern = pattern;
				}
			}
		}
		return resultPattern;
	}
	
	public override bool IsRoundCompleted()
	{
		// The test is <= rather than ==, so the round also counts as done if howMuch drops below
		// zero.
		return howMuch <= 0;
	}
	
	public override bool LevelSuccessed()
	{
		return true;
	}
}
