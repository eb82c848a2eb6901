using UnityEngine;

/// <summary>
/// A pattern piece: an answer-like text tile laid out in a table (SageWordSearch).
/// </summary>
public class Piece : MonoBehaviour
{
	public Touchable touchable;

	/// <summary>
	/// Tile ord of a rows x cols table filling w x h, under parentName at depth z.
	/// </summary>
	public static Piece CreateOnePatternAnswer(SageGo.LiveLevel liveLevel, string parentName, int ord, string text, int rows, int cols, float w, float h, float z)
	{
		Vector3 pos = TableLayoutManager.GetPosition(ord, cols, rows, w, h, 0, 0);
		Answer answer = Answer.Create(liveLevel, text, parentName, new Vector3(pos.x, pos.y, z));
		Piece piece = answer.gameObject.AddComponent<Piece>();
		piece.touchable = answer.GetComponent<Touchable>();
		return piece;
	}

	/// <summary>
	/// A label only shows its text: it takes no touch.
	/// </summary>
	public void SetAsLabel()
	{
		touchable.enabled = false;
	}
}
