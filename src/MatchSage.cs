/*
 * Runs a matching round in which each question icon is dragged onto the black answer icon that
 * shares its sprite. CreateRoundPieces draws icons from the "iconEmitter" pool, pairs them through
 * answerIcon, shuffles the answers and lays both sets out in grids. OnTouchUp judges each drop,
 * and OnCorrectDrag counts down unanswered, which IsRoundCompleted reads. CheckInitialised must
 * run before the lists are used, and both entry points call it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MatchSage : Sage
{
	/// <summary>
	/// While false, a correct match moves the question onto its answer and returns the answer to
	/// its emitter. CreateRoundPieces resets it to false every round.
	/// </summary>
	private bool answerStay = false;
	/// <summary>
	/// Set to the pair count at round start and lowered once per correct drop. The round is
	/// complete at zero or below.
	/// </summary>
	private int unanswered = 0;
	
	public override void CreateSageGameObjects()
	{
		base.CreateSageGameObjects();
		CheckInitialised();
	}
	
	private IList<MatchIcon> questions = new List<MatchIcon>();
	private IList<MatchIcon> answers = new List<MatchIcon>();
	
	private bool initialized = false;
	
	public override void OnTouchUp(Swip swip) 
	{
		MatchIcon mi = swip.touchable.GetComponent(typeof(MatchIcon)) as MatchIcon;
		if (mi==null)
		{
			return;
		}
		MatchIcon nearestMi = Tool<MatchIcon>.GetNearest (typeof(MatchIcon), mi.gameObject, true);
		if (nearestMi==null)
		{
			return;
		}
		// A drop counts only when the dropped icon's collider bounds overlap those of the icon
		// that Tool.GetNearest returns. Otherwise it is handled as a drop on empty space.
		if (!mi.collider.bounds.Intersects(nearestMi.collider.bounds)) 
		{
			OnNotIntersect(swip);
			return;
		}
		
		
		
		// Dropping on its own pair scores. Dropping on any other answer icon is a wrong match.
		// Dropping on another question icon is treated like empty space.
		if (mi.answerIcon==nearestMi) 
		{
			OnCorrectDrag(swip,mi);
		}
		else if (nearestMi.isAnswer) 
		{
			OnIncorrectDrag(swip,mi);
		}
		else
		{	
			OnNotIntersect(swip);
		}
	}
	
	private void OnNotIntersect(Swip swip)
	{
		// Moves the dropped object to swip.localTouchedPosition over 0.2, with no change to the
		// score.
		Fxy.MoveTo (swip.touchable.gameObject, swip.localTouchedPosition, 0.2f);
	}
	
	private void OnIncorrectDrag(Swip swip, MatchIcon mi)
	{
		App.app.audio.PlayOneShot(App.app.lms.sounds.incorrectAnswer);
		Fxy.MoveTo (swip.touchable.gameObject, swip.localTouchedPosition, 0.2f);
		// A wrong match subtracts 5 points, against 20 points and 5 timer added for a correct one.
		App.app.points.SetValueToAdd(-5);
	}
	
	private void OnCorrectDrag (Swip swip, MatchIcon mi)
	{
		App.app.audio.PlayOneShot(App.app.lms.sounds.correctMatch);
		App.app.points.SetValueToAdd(20);
		App.app.timer.SetValueToAdd(5);
		unanswered--;
		
		if (!answerStay)
		{
			balloonsParams.FireworkFromSprite(mi.answerIcon.gameObject,5);
			// The question takes the answer's position before the answer icon goes back to the
			// pool, so the matched question is left in its place.
			mi.gameObject.transform.position = mi.answerIcon.transform.position;
			mi.answerIcon.emittedGo.BackToEmitter ();
		}
		else
		{
			balloonsParams.FireworkFromSprite(mi.gameObject,5);
		}
		(mi.GetComponent(typeof(Touchable)) as Touchable).isDragable = false;
		// Dragging was turned off on the line above, so a matched question cannot be dropped and
		// counted again.
		CheckRoundState ();
	}
	
	public void CheckInitialised ()
	{
		// Runs once; later calls keep the existing lists.
		if (initialized) return;
		
		questions = new List<MatchIcon> ();
		answers = new List<MatchIcon> ();
		
		initialized = true;
	}
	
	public override void CreateRoundPieces (int level)
	{
		CheckInitialised ();
		Emitter iconEmitter = GameObject.Find ("iconEmitter").GetComponent<Emitter> ();
		// Returns every pooled icon first, so pieces from the previous round are gone before new
		// ones are drawn.
		iconEmitter.AllBackToPool ();
		questions.Clear ();
		answers.Clear ();
		answerStay =false;
		int count = GetQuestionCount (level);
		unanswered = count;
		for (int i = 0; i < count; i++) 
		{
			AddOneQuestionAndAnswer (i);
		}
		//shuffle answers
		Randomizer.ShuffleList<MatchIcon> (ref answers);
		//set position
		int max=6;//max 6 kolumn
		int horizontalCount = count <= max ? count : max;
		// At most 6 columns, and rows round up. For example, 8 pairs give 6 columns and (8-1)/6+1
		// = 2 rows, with pair 7 at x=1, y=1.
		int verticalCount = (count - 1) / horizontalCount + 1;
		for (int i = 0; i < count; i++) 
		{
			int x = i % horizontalCount;
			int y = i / horizontalCount;
			float cellSize = 130;
			// Question i and answer i take the same cell in their own boxes. The answers were
			// shuffled, so a question's pair usually sits in another cell.
			Go.SetParentAtZero(questions [i].gameObject, "questionsBox");
			Go.SetZ(questions [i].gameObject,-2);
			TableLayoutManager.SetPosition_Deprecated (questions [i].gameObject, y, x, horizontalCount, verticalCount, cellSize);
			
			Go.SetParentAtZero(answers [i].gameObject, "answersBox");
			TableLayoutManager.SetPosition_Deprecated (answers [i].gameObject, y, x, horizontalCount, verticalCount, cellSize);
			Go.SetZ(answers [i].gameObject,-1);
		}
	}
	
	private int GetQuestionCount (int level)
	{
		// Integer division: level 0 gives 3 pairs, level 5 gives 5, and from level 18 up the count
		// stays at 12.
		level = level/2+3;
		return Mathf.Min (12, level);
	}
	
	private void AddOneQuestionAndAnswer (int index)
	{
		Emitter iconEmitter = GameObject.Find ("iconEmitter").GetComponent<Emitter> ();
		//add answer
		EmittedGo eg = iconEmitter.GetOneWithRandomSprite ();
		MatchIcon answer = eg.GetComponent(typeof(MatchIcon)) as MatchIcon;
		answer.isAnswer = true;
		(answer.GetComponent(typeof(Touchable)) as Touchable).isDragable = false;
		answers.Add (answer);
		SpriteRenderer answerSr = eg.GetComponent<SpriteRenderer> ();
		// A zero RGB tint draws the answer sprite in black.
		answerSr.color = new Color (0.0f,0.0f,0.0f,1.0f);
		
		//add question
		GameObject questionGo = iconEmitter.GetOne().gameObject;
		SpriteRenderer questionSr = questionGo.GetComponent<SpriteRenderer> ();
		// The question reuses the answer's randomly chosen sprite with a white tint, so the two
		// icons differ only in colour.
		questionSr.sprite = answerSr.sprite;
		questionSr.color = new Color (1, 1, 1, 1.0f);
		MatchIcon question = questionGo.GetComponent(typeof(MatchIcon)) as MatchIcon;
		(question.GetComponent(typeof(Touchable)) as Touchable).isDragable = true;
		question.isAnswer = false;
		questions.Add (question);
		
		//pair objects for check correct drag
		question.answerIcon = answer;
		// Both directions are linked. OnTouchUp compares a dropped icon's answerIcon with the
		// nearest icon.
		answer.answerIcon = question;
	}
	
	public override int LevelsCount ()
	{
		return 20000;
	}
	
	public override bool LevelSuccessed ()
	{
		// Any level counts as passed.
		return true;
	}
	
	
	public override bool IsRoundCompleted ()
	{
		return unanswered <= 0;
	}
}
