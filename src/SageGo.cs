using UnityEngine;

/// <summary>
/// Marks how long an object made by a sage lives: Sage objects stay, Round objects are destroyed
/// and SageEmitter objects go back to their emitter when the next round is built.
/// </summary>
public class SageGo : MonoBehaviour
{
	public enum LiveLevel
	{
		Sage,
		Round,
		SageEmitter
	}

	public LiveLevel liveLevel;
	public Emitter emitter;

	public static void MarkAsSageGo(GameObject go, LiveLevel level, Emitter emitter = null)
	{
		SageGo sg = go.GetComponent<SageGo>();
		if (sg == null)
		{
			sg = go.AddComponent<SageGo>();
		}
		sg.liveLevel = level;
		sg.emitter = emitter;
	}

	/// <summary>
	/// An empty box under the sage's stuff, kept for the whole game.
	/// </summary>
	public static Box BoxForRound(string name, Vector3 localPos, Vector3 area)
	{
		GameObject go = new GameObject(name);
		Go.SetParentGameObject(go, Sage.sageStuffGoName);
		go.transform.localPosition = localPos;
		MarkAsSageGo(go, LiveLevel.Sage);
		Box box = go.AddComponent<Box>();
		box.area = area;
		return box;
	}

	/// <summary>
	/// One answer box per digit of value at grid cell ord, side by side: two digits sit at subOrd
	/// -1 and 1, three at -2, 0 and 2.
	/// </summary>
	public static void CreateIntegersAnswerBoxes(Box box, int ord, int value, bool predefined)
	{
		string digits = value.ToString();
		for (int i = 0; i < digits.Length; i++)
		{
			CreateStringPiece(box, ord, 2 * i - digits.Length + 1, digits[i].ToString(), predefined);
		}
	}

	/// <summary>
	/// An answer box for text at grid cell ord; a predefined one is answered at once in the
	/// predefined colour and font.
	/// </summary>
	public static AnswerBox CreateStringPiece(Box box, int ord, int subOrd, string text, bool predefined)
	{
		Sage sage = App.app.sage;
		GameObject go = Go.InstantiateFromPrefab(sage.sagePrefabs.answerBox, box.name);
		MarkAsSageGo(go, LiveLevel.Round);
		AnswerBox ab = go.GetComponent<AnswerBox>();
		ab.ord = ord;
		ab.subOrd = subOrd;
		ab.SetQuestion(text);
		ab.Validate(box);
		if (predefined)
		{
			Answer a = ab.PredefineCorrectAnswer();
			Go.SetFont(a.gameObject, sage.sagePrefabs.answerFont, sage.sagePrefabs.answerFontStyle, sage.sagePrefabs.answerCharacterSize);
		}
		return ab;
	}
}
