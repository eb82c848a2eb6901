/*
 * Runs the multiplication drill. Each round fills a Cross55 with four random numbers and their
 * four pairwise products, then builds answer boxes in the "diagram" box. A round ends when no
 * answer box is left unanswered. A level passes once points exceed 100 times (round + 1).
 * BalloonsPrize cycles so that every third call returns true.
 */
using System.Collections.Generic;
using UnityEngine;


public class SageMathMultiplication : Sage
{
	/// <summary>
	/// Starting at 2 makes the first call return true: 2→3→0 true, then 1 false, 2 false, 3→0 true.
	/// </summary>
	public              int   k                          = 2;
	public static       float mathLevelSuccesedPoints = 100;
	public override bool BalloonsPrize()
	{
		k++;
		if (k == 3)
		{
			k = 0;
			return true;
		}

		return false;
	}
	public override void OnDuplicate (GameObject original, Touchable touchable)
	{
        Answer a = touchable.GetComponent<Answer>();
        if(a != null)
        {
            a.SetAsJustDuplicated();
        }
	}
	public override void OnTouchUp(Swip swip)
	{
		Answer a = swip.touchable.GetComponent<Answer>();
		if (a != null)
		{
			a.OnEndDrag(swip);
		}
	}

	public override void CreateSageGameObjects() {
		base.CreateSageGameObjects();
        boxes.Add(GameObject.Find("diagram").GetComponent<Box>());
	}
	public override bool LevelSuccessed()
	{
		// On round 2 points must exceed 300; exactly 300 fails.
		return App.app.points.value > mathLevelSuccesedPoints*(App.app.round.Int()+1);
	}
	public override bool IsRoundCompleted()
	{
		return UnansweredAnswerBoxes() <= 0;
	}
    public override int LevelsCount ()
    {
		return 10;
    }
    /// <summary>
    /// Only digit strings count as answers here.
    /// </summary>
    public override bool IsAnswerValue(string s)
    {
        return IsDigit(s);
    }
    public override void CreateRoundPieces(int level) {
		Cross55 c55 = new Cross55();
        FillParametersMnozenie(c55);
		c55.CreateAnswerBoxes(boxes[0]);
    }
    
	/// <summary>
	/// The level picks the Randomizer arguments. Levels 0 and 1 share them, and from level 4 on the
	/// third argument is currentLevel itself. The products pair a·b, c·d, a·c and b·d: with 2, 3,
	/// 4, 1 they are 6, 4, 8 and 3.
	/// </summary>
	public void FillParametersMnozenie(Cross55 c55)
    {
        IList<int> ints;
        switch(currentLevel)
        {
        case 0: ints = Randomizer.Random(4, 0, 3, 2); break;
        case 1: ints = Randomizer.Random(4, 0, 3, 2); break;
        case 2: ints = Randomizer.Random(4, 0, 4, 2); break;
        case 3: ints = Randomizer.Random(4, 0, 5, 2); break;
        default: ints = Randomizer.Random(4, 2, currentLevel, 2); break;
        }
        
        c55.a = ints[0];
        c55.b = ints[1];
        c55.c = ints[2];
        c55.d = ints[3];

        c55.ab = c55.a * c55.b;
        c55.cd = c55.c * c55.d;
        c55.ac = c55.a * c55.c;
        c55.bd = c55.b * c55.d;
        c55.abSign = "*";
        c55.cdSign = "*";
        c55.acSign = "*";
        c55.bdSign = "*";
    }
}
