/*
 * Presents one question on screen. SetQuestionAndAddAnswers picks a random question from the
 * sage's current test and copies it with three answers. Show throws in the answer bubbles and then
 * the question content chosen by visual type, and Hide throws out every EmittedGo under
 * "playRightColumn". Answer and expression bubbles come from the sage's answersViewsEmitter, and
 * toys come from toyViewsEmitter. SetState tints this object's sprite according to the answer
 * state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace lms
{
	public class QuestionView : MonoBehaviour
	{
		public Question question;
		public List<AnswerView> answersViews;
		public List<EmittedGo> toysViews;
		public AnswerView questionMarkAnswerView;
		public Answer userAnswer;
		public State state;

		/// <summary>
		/// Passed negated, as (0,-500,0), to Fxy.ThrowIn for each answer bubble.
		/// </summary>
		private static Vector3 delta = new Vector3(0,500,0);
		private void Start () {
		}
		private void Update () {
		}
		
		public enum State{unanswerred, correct, incorrect};
		
		/// <summary>
		/// Applied by SetState: correct makes this sprite fully transparent, unanswered makes it
		/// opaque white, and incorrect makes it 75% opaque black.
		/// </summary>
		private static Color uncoverQuestion = new Color(1, 1, 1,0);
		private static Color coverQuestion = new Color(1, 1, 1,1);
		private static Color incorrectQuestion = new Color(0, 0, 0,0.75f);

		internal void SetQuestionAndAddAnswers(MathForKidsSage sage, StatementSet statementSet)
		{
			// Three answers are requested, but CopyForView caps that at the statement count when a
			// statement set is given.
			question = sage.currentTest.questions.Random().CopyForView(sage, statementSet, 3);
		}
		internal void Hide()
		{
			GameObject playRightColumn = GameObject.Find("playRightColumn");
			// Inactive children are included, so objects already hidden are thrown out as well.
			foreach (EmittedGo emittedGo in playRightColumn.GetComponentsInChildren<EmittedGo>(true))
			{
				Fxy.ThrowOut(emittedGo);
			}
		}
		internal void Show(MathForKidsSage sage)
		{
			ShowAnswers();
			ShowQuestionContent();
		}
		private void ShowAnswers()
		{
			if (answersViews == null) answersViews = new List<AnswerView>();
			// The list is reused across questions, so it is emptied before new views are added.
			// Its Count then gives the index of the next answer cell.
			answersViews.Clear();
			int answersCount = question.answers.Count;
			foreach (Answer answer in question.answers)
			{
				AnswerView answerView = AddOneAnswerView(answer, answersCount);
				Go.SetActive(answerView.gameObject, true);
				Fxy.ThrowIn(answerView.gameObject, -delta);
			}
		}
		private void ShowQuestionContent()
		{
			// The checks are separate ifs, so every branch whose visual type matches runs.
			if (question.test.IsVisualType("toy-1") ||
				question.test.IsVisualType("toy-2")) ThrowInQuestionToys();
			if (question.test.IsVisualType("2") ||
				question.test.IsVisualType("questionMark")) ThrowInQuestionExpression2();
			if (question.test.IsVisualType(DoublePuzzleTool.visualTypeCutSprite))
			{
				DoublePuzzleTool.ThrowInCuttetToy(this);
				
			}
		}

		private AnswerView AddOneAnswerView(Answer answer, int answersCount)
		{
			GameObject answerGo = MathForKidsSage.GetSage().answersViewsEmitter.GetOne().gameObject;
			Go.SetParentGameObject(answerGo, "answers");
			
			// Answers form one row: cell answersViews.Count out of answersCount columns, with a
			// cell size of 165.
			TableLayoutManager.SetPosition(answerGo, answersViews.Count, 0, answersCount, 1, 165);
			AnswerView answerView = answerGo.GetComponent<AnswerView>();
			answerView.SetAnswer(answer);
			answersViews.Add(answerView);
			return answerView;
		}

		
		private void ThrowInQuestionExpression2()
		{
			// Content is split at its first "?". A "?" at the very start or end leaves the text
			// before or after it empty.
			int questionMarkIndex = question.content.IndexOf("?");
			string textBefore = questionMarkIndex == 0 ? string.Empty : question.content.Substring(0, questionMarkIndex);
			string textAfter = questionMarkIndex == question.content.Length - 1 ? string.Empty : question.content.Substring(questionMarkIndex + 1);
			AnswerView beforeView = this.AddQuestionBubble(textBefore);
			this.questionMarkAnswerView = this.AddQuestionBubble("?");
			if (this.userAnswer != null)
			{
				this.questionMarkAnswerView.SetAnswer(this.userAnswer);
			}
			AnswerView afterView = this.AddQuestionBubble(textAfter);
			// Both side texts are measured with the first bubble's text settings, while the "?"
			// bubble has a fixed width of 170.
			TextSizer textSizer = new TextSizer(beforeView.text1);
			float widthBefore = textSizer.GetTextWidth(textBefore);
			float widthQuestionMark = 170f;
			float widthAfter = textSizer.GetTextWidth(textAfter);
			float totalWidth = widthBefore + widthQuestionMark + widthAfter;
			// Each x is a bubble centre. With widths 100, 170 and 130 (total 400), the centres are
			// -150, -15 and 135, so the row spans -200 to 200, centred on zero.
			float xBefore = this.GetX(totalWidth, widthBefore);
			float xQuestionMark = this.GetX(totalWidth, widthQuestionMark) + widthBefore;
			float xAfter = this.GetX(totalWidth, widthAfter) + widthBefore + widthQuestionMark;
			Go.SetLocalXY(beforeView.gameObject, xBefore, 0.0f);
			Go.SetLocalXY(this.questionMarkAnswerView.gameObject, xQuestionMark, 0.0f);
			Go.SetLocalXY(afterView.gameObject, xAfter, 0.0f);
			Fxy.ThrowIn(beforeView.gameObject);
			Fxy.ThrowIn(this.questionMarkAnswerView.gameObject);
			Fxy.ThrowIn(afterView.gameObject);
		}

		private float GetX(float totalWidth, float width)
		{
			// Gives the centre of a piece of this width placed at the left end of a row of
			// totalWidth centred on zero.
			return (width - totalWidth) / 2f;
		}

		private AnswerView AddQuestionBubble(string text)
		{
			EmittedGo emittedGo = MathForKidsSage.GetSage().answersViewsEmitter.GetOne();
			Go.SetParentAtZero(emittedGo.gameObject, "questionContent");
			AnswerView component = emittedGo.GetComponent<AnswerView>();
			component.ShowJustBackground(this.question, text);
			return component;
		}

		private void ThrowInQuestionToys()
		{
			MathForKidsSage sage = MathForKidsSage.GetSage();
			foreach (ToyData _td in question.toysData)
			{
				EmittedGo _tv = sage.toyViewsEmitter.GetOne();
				_tv.GetComponent<SpriteRenderer>().sprite = _td.toy;
				Go.SetParentAtZero(_tv.gameObject, "questionContent");
				// Sprite and position come from the ToyData built by Question.AddToysData.
				_tv.transform.localPosition = _td.localPosition;
				Fxy.ThrowIn(_tv.gameObject);
				toysViews.Add(_tv);
			}
		}
		
		public void SetState(State state)
		{
			this.state =state;
			switch (state)
			{
			case State.unanswerred:
				GetComponent<SpriteRenderer>().color = coverQuestion;
				break;
			case State.correct:
				GetComponent<SpriteRenderer>().color = uncoverQuestion;
				break;
			case State.incorrect:
				GetComponent<SpriteRenderer>().color = incorrectQuestion;
				break;
			}
		}
	}
}
