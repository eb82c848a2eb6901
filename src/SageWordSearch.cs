/*
 * A word-search Sage with 20 levels: it adds a 600 by 800 box, places two label pieces, "tomato"
 * and "carrot", in the answers area, and fills the box with an 8 by 8 grid of tappable "A" pieces.
 */
using UnityEngine; 


public class SageWordSearch : Sage
{
    public override void CreateSageGameObjects()
    {
        base.CreateSageGameObjects();
        boxes.Add(SageGo.BoxForRound("box1", new Vector3(0, 0, 0),  new Vector3(600f, 800, 1f)));
    }

	public override bool LevelSuccessed()
	{
		return true;
	}

    public override bool IsRoundCompleted()
    {
        return false;
    }

    public override bool IsAnswerValue(string s)
    {
        return false;
    }

    public override int LevelsCount()
    {
        return 20;
    }

    /// <summary>
    /// Levels 0 and 1, and any lower value, give 2; every other level gives 50.
    /// </summary>
    static int GetMax (int level)
    {
        if (level <= 1)
        {
            return 2;
        }
        return 50;
    }

    public override void CreateRoundPieces(int level)
    {
        // Moves the sage's objects up by 300 units before the pieces are placed.
        GameObject.Find(Sage.sageStuffGoName).transform.localPosition = new Vector3(0, 300f, 0);

        Piece pTomato =
        Piece.CreateOnePatternAnswer(SageGo.LiveLevel.Round, Answer.ansersAreaGoName, 0, "tomato", 1, 2, 600f, 100f, 0f);
        pTomato.SetAsLabel();
        Go.SetColor(pTomato.gameObject, App.app.sage.sageColors.answerPredefined);

        Piece pCarrot =
        Piece.CreateOnePatternAnswer(SageGo.LiveLevel.Round, Answer.ansersAreaGoName, 1, "carrot", 1, 2, 600f, 100f, 0f);


        pCarrot.SetAsLabel();
        Go.SetColor(pCarrot.gameObject, App.app.sage.sageColors.answerPredefined);

        int rows = 8;
        int columns = 8;

        // 8 times 8 gives 64 pieces. Each one can only be tapped: it is neither dragged nor copied
        // on touch down.
        for (int i = 0; i < (rows * columns); i++)
        {
            Piece piece =
            Piece.CreateOnePatternAnswer(SageGo.LiveLevel.Round, boxes[0].name, i, "A", rows, columns, 600f, 600f, 0f);
            piece.touchable.duplicateOnTouchDown = false;
            piece.touchable.isDragable = false;
            piece.touchable.isTapable = true;
        }
    }
}
