/*
 * Builds a four-number cross diagram round of addition or subtraction in the Box named "diagram",
 * and forwards drag events to Answer components. CreateRoundPieces picks the operation from the
 * level and fills a Cross55 with four base numbers and their four combined results. It then has
 * the Cross55 build the answer boxes. A round ends when Sage reports no unanswered boxes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SageAdd : Sage 
{
	public static int a;
	public static int b;
	public static int c;
	public static int d;
	
	public static int ab;
	public static int cd;
	public static int ac;
	public static int bd;

	public static string abSign;
	/// <summary>
	/// Starts at 2 so that the first BalloonsPrize call wins.
	/// </summary>
	public int k = 2;
	

	public override void CreateSageGameObjects ()
	{
		base.CreateSageGameObjects ();
		
		boxes.Add (GameObject.Find ("diagram").GetComponent<Box>());
	}
	
	public override void OnDuplicate(GameObject original, Touchable touchable)
	{
		Answer answer = touchable.GetComponent<Answer>();
		if (answer!=null)
		{
			answer.SetAsJustDuplicated();
		}
	}
	
	
	public override void OnTouchUp (Swip swip)
	{
		Answer answer = swip.touchable.GetComponent<Answer>();
		if (answer != null) answer.OnEndDrag(swip);
	}
	
	
	
	public override bool BalloonsPrize ()
	{
		// Counts up to 3 and then resets to 0, so calls 1, 4, 7 and so on return true: one call in
		// three.
		k++;
		if (k == 3)
		{
			k = 0;
			return true;
		}
		return false;
	}
	
	public override bool LevelSuccessed ()
	{
		// Passing needs more points than mathLevelSuccesedPoints times (round+1), so the bar rises
		// with each round.
		return (App.app.points.value > SageMathMultiplication.mathLevelSuccesedPoints * (App.app.round.Int()+1));
	}
	
	public override bool IsRoundCompleted ()
	{
		return Sage.UnansweredAnswerBoxes () <= 0;
	}
	
	public override bool IsAnswerValue (string s)
	{
		return Sage.IsDigit(s);
	}
	
	public override int LevelsCount ()
	{
		return 20;
	}
	
	private static int GetMax (int level)
	{
		// Sets the upper bound for the numbers drawn at each level. Level 11 drops to 5 because
		// mnoznik scales that level's numbers by 10.
		if (level <= 1)		return 2;
		if (level <= 2)		return 3;
		if (level <= 4)		return 5;
		if (level <= 6)		return 7;
		if (level <= 8)		return 8;
		if (level <= 10)	return 10;
		if (level <= 11)	return 5;
		if (level <= 14)	return 15;
		if (level <= 16)	return 20;
		if (level <= 18)	return 30;
		else 			return 50;
	}
	
	private static int mnoznik (int level)
	{
		if (level==11) return 10;
		return 1;
	}

	public override void CreateRoundPieces (int level)
	{
		Cross55 diagram = new Cross55();
		
		// Even levels from 4 up use FillParametersOdejmowanie; every other level uses
		// FillParametersDodawanie.
		if (level >= 3 && level%2 == 0) FillParametersOdejmowanie(level, diagram);
		else FillParametersDodawanie(level, diagram);
		
		diagram.CreateAnswerBoxes(boxes[0]);
	}
	
	public void FillParametersOdejmowanie(int level, Cross55 c55)
	{
		int max = GetMax (level);
		// For example, level 4 gives max 5, and a comes from Randomizer.OneInt(3, 5). Above a max
		// of 10, the lower bound is fixed at 10.
		if (max > 10)	c55.a =  Randomizer.OneInt(10, max);
		else			c55.a =  Randomizer.OneInt(max-2, max);
		IList<int> numbers = Randomizer.Random (2, 0, c55.a, 0);
		c55.b = numbers [0];
		c55.c = numbers [1];
		// Keeping d no larger than the smaller of b and c keeps cd and bd from going below zero,
		// provided b and c lie within 0..a.
		c55.d = Randomizer.OneInt (0, Mathf.Min (c55.b, c55.c));

		c55.ab = c55.a - c55.b;
		c55.cd = c55.c - c55.d;
		c55.ac = c55.a - c55.c;
		c55.bd = c55.b - c55.d;

		c55.abSign = c55.cdSign = c55.acSign = c55.bdSign = "-";
	}
	
	public static void FillParametersDodawanie(int level, Cross55 c55)
	{
		int max = GetMax(level);
		IList<int> numbers = Randomizer.Random(4, 0, max, 2);
		c55.a = numbers[0] * mnoznik (level);
		c55.b = numbers[1] * mnoznik (level);
		c55.c = numbers[2] * mnoznik (level);
		c55.d = numbers[3] * mnoznik (level);

		// Both result pairs add up to a+b+c+d, so ab+cd equals ac+bd. The minus variant likewise
		// keeps ab-cd equal to ac-bd.
		c55.ab = c55.a + c55.b;
		c55.cd = c55.c + c55.d;
		c55.ac = c55.a + c55.c;
		c55.bd = c55.b + c55.d;

		c55.abSign = c55.cdSign = c55.acSign = c55.bdSign = "+";
	}
}
