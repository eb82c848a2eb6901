using UnityEngine;

/// <summary>
/// A draggable answer piece (a digit or sign with a TextMesh). The pieces in the answers area are
/// the originals; touching one drags a copy (Touchable duplicateOnTouchDown) that is dropped on
/// an AnswerBox. Not lms.Answer.
/// </summary>
public class Answer : MonoBehaviour
{
	public enum Type { extendable, icon }

	public static string ansersAreaGoName = "answersArea";
	// How near to an AnswerBox's centre a copy must be dropped to land in it.
	public static float dropDistance = 40;

	public string value;

	/// <summary>
	/// A fixed answer, e.g. a pre-answered box's value: a copy of the matching piece of the answers
	/// area (or of its first piece, relabelled) that cannot be touched. Copies made for the round
	/// (SageGo) are not pieces.
	/// </summary>
	public static Answer InstantiateAnswer(string value)
	{
		Answer a = Create(SageGo.LiveLevel.Round, value, ansersAreaGoName, Vector3.zero);
		a.GetComponent<Touchable>().enabled = false;
		return a;
	}

	internal static Answer Create(SageGo.LiveLevel liveLevel, string value, string parentName, Vector3 localPos)
	{
		Answer template = null;
		foreach (Answer a in GameObject.Find(ansersAreaGoName).GetComponentsInChildren<Answer>(true))
		{
			if (a.GetComponent<SageGo>() == null && (template == null || (a.value == value && template.value != value)))
				template = a;
		}
		GameObject go = Fxy.AddToArena(liveLevel, template.gameObject, "answer" + value, localPos, parentName);
		go.GetComponent<TextMesh>().text = value;
		Answer answer = go.GetComponent<Answer>();
		answer.value = value;
		return answer;
	}

	/// <summary>
	/// This is the copy being dragged: it grows by lms.draggingScale (AnswerBox undoes it) and
	/// lives for the round.
	/// </summary>
	public void SetAsJustDuplicated()
	{
		transform.localScale = transform.localScale * App.app.lms.draggingScale;
		SageGo.MarkAsSageGo(gameObject, SageGo.LiveLevel.Round);
	}

	/// <summary>
	/// Dropped near a waiting AnswerBox: the right value fills it, a wrong one costs the box's
	/// penalty and is thrown out. One dropped on no box flies back to its piece and goes.
	/// </summary>
	public void OnEndDrag(Swip swip)
	{
		swip.touchable.isDragable = false;
		AnswerBox box = null;
		float nearest = dropDistance;
		foreach (AnswerBox ab in App.app.rootGo.GetComponentsInChildren<AnswerBox>())
		{
			Vector2 d = ab.transform.position - transform.position;
			if (ab.isWaitingForAnswer() && d.magnitude < nearest)
			{
				nearest = d.magnitude;
				box = ab;
			}
		}
		if (box == null)
		{
			Fxy.MoveTo(gameObject, swip.localTouchedPosition, Fxy.throwTime).endFunction = t => Go.DestroyGameObject(t.gameObject);
			return;
		}
		if (box.correctValue == value)
		{
			box.SetAnswer(this, AnswerBox.State.userAnswered);
			return;
		}
		App.app.audio.PlayOneShot(App.app.lms.sounds.incorrectAnswer);
		App.app.points.SetValueToAdd(-box.penaltyPoints);
		App.app.timer.SetValueToAdd(-box.penaltyTime);
		Fxy.ThrowOut(gameObject, true);
	}
}
