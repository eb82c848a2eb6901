/*
 * Models one answer slot that expects correctValue and tracks how it was filled. SetQuestion arms
 * the slot in waitForAnswer. PredefineCorrectAnswer fills it with the correct answer in the
 * preanswered state, while a userAnswered SetAnswer rescales and recolours the answer and awards
 * points and time through OnCorrectAnswer. Validate places the slot in its Box grid and shifts it
 * sideways by subOrd. ValidateTexture collapses icon and ":" slots to zero scale once they leave
 * waitForAnswer.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnswerBox : MonoBehaviour {

	public Answer answer;
	public int ord;
	public int subOrd;
	public float bonusPoints;
	public float penaltyPoints;
	public float bonusTime;
	public float penaltyTime;
	public string correctValue; // e.g. ":" for ratio expression
	public string answeredValue;
	public Answer.Type answerType;
	private bool isEnabled;

	public enum State {
		waitForAnswer, preanswered, userAnswered, throwingOut
	}
	/// <summary>
	/// Only waitForAnswer counts as open in isWaitingForAnswer and ValidateTexture; every other
	/// state hides icon and ":" slots.
	/// </summary>
	public State state;
    /// <summary>
    /// Any entry here switches getTextureName to the hot texture; the list is never filled in this
    /// class.
    /// </summary>
    public IList<Answer> hotAnswers = new List<Answer>();
    /// <summary>
    /// Static sideways offsets shared by every box: delta1 applies to subOrd ±1 and delta2 to
    /// subOrd ±2 in Validate.
    /// </summary>
    public static int delta1 = 24;
    public static int delta2 = 34;

    /// <summary>
    /// Resets the state but leaves any previously set answer in the field.
    /// </summary>
    public void SetQuestion(string value)
    {
		correctValue = value;
		state = State.waitForAnswer;
    }
    public void SetQuestion(int value)
    {
        SetQuestion(value.ToString());
    }
    /// <summary>
    /// SetAnswer skips CheckAnswerPosition for preanswered, so the extendable nudge is applied here
    /// afterwards; the answer gets the predefined colour and earns no points.
    /// </summary>
    public Answer PredefineCorrectAnswer()
    {
		Answer a = Answer.InstantiateAnswer(correctValue);
		SetAnswer(a, State.preanswered);

		CheckAnswerPosition(this, a);
		return a;
	}
	/// <summary>
	/// Only an extendable slot holding the value "1" moves, 22.7 units right; the shift is added to
	/// the current position, so a second call moves it again.
	/// </summary>
	public static void CheckAnswerPosition(AnswerBox ab, Answer answer)
	{
		if(ab.answerType == Answer.Type.extendable)
		{
			if(answer.value == "1")
			{
				float dx = 22.7f;
				answer.transform.localPosition += new Vector3(dx, 0);
			}
		}
	}
	/// <summary>
	/// State is stored before ValidateTexture so a hidden-type slot collapses at once. For
	/// userAnswered the local scale is divided by draggingScale, so with draggingScale 1.5 a scale
	/// of 1.5 becomes 1.
	/// </summary>
	public void SetAnswer(Answer answer, State state)
    {
		this.state = state;
		this.answer = answer;
        SetAnswerPosition();
		ValidateTexture();

		if(state == State.userAnswered) 
		{
			answer.transform.localScale = answer.transform.localScale/App.app.lms.draggingScale;
			CheckAnswerPosition(this, answer);
            Go.SetColor(answer.gameObject, App.app.lms.colors.answerCorrectlyAnswered);
            OnCorrectAnswer(this, answer);
		}
		if(state == State.preanswered)
		{
            Go.SetColor(answer.gameObject, App.app.sage.sageColors.answerPredefined);
		}
	}

	/// <summary>
	/// The bonus is scaled by the timer ratio, so bonusPoints 10 at ratio 0.5 adds 5. A fixed 10
	/// goes to the timer, and the round check runs last, after the state has already been stored.
	/// </summary>
	public void OnCorrectAnswer(AnswerBox ab, Answer a)
	{
		App.app.audio.PlayOneShot(App.app.lms.sounds.correctMatch);
		App.app.points.SetValueToAdd(ab.bonusPoints*App.app.timer.roundedRatio(), false);
		App.app.timer.SetValueToAdd(10, false);
        App.app.sage.CheckRoundState();
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public bool isWaitingForAnswer()
	{
		return state == State.waitForAnswer;
	}

	/// <summary>
	/// Does nothing without an answer; "*" sits 14 world units below the slot centre and every
	/// other value sits on it.
	/// </summary>
	public void SetAnswerPosition()
	{
		if(answer != null)
		{
            if(answer.value == "*")
            {
                answer.transform.position = transform.position + new Vector3(0, -14f, 0);
            }
            else
            {
		        answer.transform.position = transform.position;
            }
		}
	}
    /// <summary>
    /// After the grid placement, subOrd values other than ±1 and ±2 (such as 0) leave x unchanged;
    /// ord 3 gives the name "answerBox3", and a repeated ord gives a repeated name.
    /// </summary>
    public void Validate(Box box)
    {
        TableLayoutManager.SetPosition(gameObject, ord, box.grid, box.area.x, box.area.y, 0 ); 
		switch(subOrd)
		{
			case -1: Go.SetLocalXY(gameObject, gameObject.transform.localPosition.x - delta1, gameObject.transform.localPosition.y); break;
			case  1: Go.SetLocalXY(gameObject, gameObject.transform.localPosition.x + delta1, gameObject.transform.localPosition.y); break;
			case -2: Go.SetLocalXY(gameObject, gameObject.transform.localPosition.x - delta2, gameObject.transform.localPosition.y); break;
			case  2: Go.SetLocalXY(gameObject, gameObject.transform.localPosition.x + delta2, gameObject.transform.localPosition.y); break;
		}
		gameObject.name = "answerBox"+ord;
		ValidateTexture();
    }
	/// <summary>
	/// Only shrinks and never restores the scale, so a hidden slot stays hidden even if its state
	/// is reset.
	/// </summary>
	public void ValidateTexture()
	{
		if(hideIfAnswered() && state != State.waitForAnswer)
		{
			transform.localScale = Vector3.zero;
		}
	}

	public bool hideIfAnswered()
	{
		return answerType == Answer.Type.icon || correctValue == ":";
	}

	public string getTextureName()
	{
		if(hotAnswers.Count >0) return "answerBoxEmptyHot.png";
		return "answerBoxEmpty.png";
	}

}
