/*
 * Builds test data in code: a set of six named tests, each of which can then be filled with
 * sixteen questions of four identical answers. The helpers also place answer views and toy views
 * taken from the MathForKidsSage emitters under named parent objects.
 */
using UnityEngine;

namespace lms
{	
	public class DoublePuzzleTool : MonoBehaviour
	{
		public static string questionMark = "questionMark";
		public static string visualTypeCutSprite = "visualTypeCutSprite";

		/// <summary>
		/// Every call builds a fresh set holding the same six tests in a fixed order, each test
		/// pointing back to this set.
		/// </summary>
		public static TestSet DynamicTestSet (string testSetId)
		{
			TestSet testSet = new TestSet();
			testSet.id = "noId"; 
			testSet.name = "dynamic";
			testSet.ord = "1";
			testSet.parent = null;
			
			testSet.tests.Add(test(testSet, "animals"));
			testSet.tests.Add(test(testSet, "toys"));
			testSet.tests.Add(test(testSet, "food"));
			testSet.tests.Add(test(testSet, "clothes"));
			testSet.tests.Add(test(testSet, "school"));
			testSet.tests.Add(test(testSet, "mix"));
			
			return testSet;
		}

		private static Test test (TestSet testSet, string name)
		{
			Test test = new Test("noid");
			test.name = name;
			test.ord = "0";
			test.answerSetId = string.Empty;
			test.visualType = visualTypeCutSprite;
			test.productId = "free";
			test.sageParams = "DoublePuzzle";
			test.testSet = testSet;
			return test;
		} 
		
		internal static void CreateTest (Test destinationTest)
		{
			// Appends sixteen questions with ords 0 to 15. Calling it twice on one test doubles
			// the list.
			for (int i = 0; i < 16; i++) {
				destinationTest.questions.Add(question(destinationTest, i));
			} 
		}

		private static Question question (Test test, int ord)
		{
			Question q = new Question();
			q.id = "a";
			q.test = test;
			q.ord = ord.ToString();
			q.shuffleAnswers = false;
			q.content = "abcd"; 
			q.answerSetId = test.answerSetId;
			
			for (int i = 0; i < 4;i++) {
				q.answers.Add ( Answer(q, "answer", "1"));
			}
			
			return q;
		}
		
		private static Answer Answer (Question question, string content, string points)
		{
			return new Answer() {
				id = "id-x",
				question = question, //  yes, back reference here
				ord = "1",
				content = content,
				points = points
			};
		}

		AnswerView AddOneAnswerView(QuestionView qv, Answer answer, int answersCount) {
			GameObject go = MathForKidsSage.GetSage().answersViewsEmitter.GetOne().gameObject;
			Go.SetParentGameObject (go, "answers");
			// Uses the number of views already added as the column index, so each new answer goes
			// into the next column of a single row.
			TableLayoutManager.SetPosition(go, qv.answersViews.Count, 0, answersCount, 1, 170);
			AnswerView av = go.GetComponent<AnswerView>();
			av.SetAnswer(answer);
			qv.answersViews.Add(av);   
			return av;
		} 
		
		public static void ThrowInCuttetToy(QuestionView questionView) {
			MathForKidsSage s = MathForKidsSage.GetSage();
			EmittedGo toy = s.toyViewsEmitter.GetOne();
			// Only the first entry of the question's toysData is shown.
			toy.GetComponent<SpriteRenderer>().sprite = questionView.question.toysData[0].toy;
			Go.SetParentAtZero(toy.gameObject, "questionContent");
			toy.transform.localScale *= 3;
			Fxy.ThrowIn(toy.gameObject);
			questionView.toysViews.Add(toy); 
		}
	}
}
