/*
 * Holds one question with its answers and makes a fresh copy for each display. CopyForView
 * duplicates the answers with two randomly picked toy sprites and adds toy layout data for toy
 * visual types. It then pads the answers with distractors from a statement set. Toy positions come
 * from a shared, shuffled list of the cell numbers of a 5-by-4 grid.
 */
using System.Collections.Generic;

namespace lms
{
	public class Question
	{
		public string id;
		public string ord;
		public string content;
		public Test test;
		public string answerSetId;
		public IList<Answer> answers;
		public IList<ToyData> toysData;
		public bool shuffleAnswers = true;
		public Answer correctAnswer;

		public Question()
		{
			answers = new List<Answer>();
			// Only the first constructor call builds the static list, which holds 0 to
			// toysCols*toysRows-1, that is 0 to 19 for a 5-by-4 grid.
			if (from0To20 == null) 
			{
				from0To20 = new RandomList<int>();
				for (int i = 0; i<toysCols*toysRows;i++)
					from0To20.Add(i);
				from0To20.Shuffle();
			}
		}

		public static int toysCols = 5;
		public static int toysRows = 4;

		public Question CopyForView(MathForKidsSage sage, StatementSet statementSet, int howManyAnswers) 
		{
			Question q = new Question();
			q.id = id;
			q.ord = ord;
			q.content = content;
			q.test = test;
			q.answerSetId = answerSetId;

			UnityEngine.Sprite sprite1 = sage.toyViewsEmitter.sprites.Random();
			UnityEngine.Sprite sprite2 = sage.toyViewsEmitter.sprites.Random();
			foreach (Answer a in answers)
			{
				Answer ans =  a.CopyForView(sprite1,sprite2);
				q.answers.Add(ans);
				// After the loop, correctAnswer is the last copied answer.
				q.correctAnswer = ans;
			}
			if (test.IsVisualType("toy-1") || test.IsVisualType("toy-2") || test.IsVisualType(DoublePuzzleTool.visualTypeCutSprite))
			{
				AddToysData(q);
			}

			if (statementSet != null)
			{
				// The request is capped at the statement count: with 2 statements, a request for 3
				// becomes 2.
				if (howManyAnswers > statementSet.statements.Count()-1)
				{
					howManyAnswers = statementSet.statements.Count();
				}
				statementSet.statements.Reincarnate();
			}
			while (q.answers.Count < howManyAnswers)
			{
				Answer ans = answers[0].CopyForView(sprite1,sprite2);
				ans.points = "0";
				// Each distractor copies the first answer, scores "0" and takes a statement other
				// than the correct answer's content.
				ans.content = statementSet.statements.RandomBut(q.correctAnswer.content);
				q.answers.Add(ans);
			}

			if (shuffleAnswers) Randomizer.ShuffleList<Answer>(ref q.answers);
			return q;
		}

		static RandomList<int> from0To20;
		private static void AddToysData(Question q)
		{
			// x is the number of toy1 copies and y the number of toy2 copies. Each copy gets a
			// cell from from0To20 in a 5-by-4 grid over a 500 by 300 area.
			UnityEngine.Vector2 v = q.correctAnswer.toysCount();
			q.toysData = new List<ToyData>();
			from0To20.Reincarnate();
			for (int i=0;i<v.x;i++)
			{
				UnityEngine.Vector3 p = TableLayoutManager.GetPosition(from0To20.Random(),toysCols,toysRows,500,300,0,0);
				q.toysData.Add(new ToyData(p,q.correctAnswer.toy1));
			}
			for (int i=0;i<v.y;i++)
			{
				UnityEngine.Vector3 p = TableLayoutManager.GetPosition(from0To20.Random(),toysCols,toysRows,500,300,0,0);
				q.toysData.Add(new ToyData(p,q.correctAnswer.toy2));
			}
		}
	}
}
