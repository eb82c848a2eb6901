/*
 * Holds four integers, four further values and four sign strings, and lays them onto a Box through
 * SageGo as answer boxes and fixed text pieces.
 */
using UnityEngine;

public class Cross55
{
	public int a; public int b; public int c; public int d;
		public int ab; public int cd; public int ac; public int bd;
	public string abSign; public string cdSign; public string acSign; public string bdSign;
	

	/// <summary>
	/// The second argument of each call is a slot index in the box. a, b, c and d get answer boxes
	/// with true and the four further values get them with false, while the "=" pieces and the sign
	/// strings are placed as text at their own slots.
	/// </summary>
	public void CreateAnswerBoxes(Box box) {

		SageGo.CreateIntegersAnswerBoxes(box, 0, a, true);
		SageGo.CreateIntegersAnswerBoxes(box, 2, b, true);
		SageGo.CreateIntegersAnswerBoxes(box, 10, c, true);
		SageGo.CreateIntegersAnswerBoxes(box, 12, d, true);
		SageGo.CreateIntegersAnswerBoxes(box, 4, ab, false);

		SageGo.CreateStringPiece(box, 3, 0, "=", true);
		SageGo.CreateStringPiece(box, 13, 0, "=", true);
		SageGo.CreateStringPiece(box, 15, 0, "=", true);
		SageGo.CreateStringPiece(box, 17, 0, "=", true);
		
		SageGo.CreateIntegersAnswerBoxes(box, 14, cd, false);
		SageGo.CreateIntegersAnswerBoxes(box, 20, ac, false);
		SageGo.CreateIntegersAnswerBoxes(box, 22, bd, false);
		
		SageGo.CreateStringPiece(box, 1, 0, abSign, true);
		SageGo.CreateStringPiece(box, 11, 0, cdSign, true);
		SageGo.CreateStringPiece(box, 5, 0, acSign, true);
		SageGo.CreateStringPiece(box, 7, 0, bdSign, true);

	}

}
