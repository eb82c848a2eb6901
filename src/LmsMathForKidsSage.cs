/*
 * Generates 16 number-comparison questions for the dynamic math tests. Each question shows two
 * values joined by "?" and offers "<", "=" and ">", where only the true relation scores.
 * CreateTest appends one question per index. The exact sageParams string picks the number range,
 * or a sum or difference form for each side.
 */
using UnityEngine;
using lms;
using System;

public class LmsMathForKidsSage
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    internal static void CreateTest(Test destinationTest)
    {
        // Sixteen matches the 4×4 grid of question views that MathForKidsSage.CreateRoundPieces
        // builds.
        for (int i = 0; i < 16; i++)
        {
            destinationTest.questions.Add(question(destinationTest, i));
        }
    }

    private static Question question(Test test, int i)
    {
        var q = new Question();
        q.id = "a";
        q.test = test;
        q.ord = i.ToString();
        q.shuffleAnswers = false;
        q.answerSetId = test.answerSetId;
        // Unity's integer Random.Range excludes its upper bound, so the default draws 0 to 10, u2
        // draws 10 to 99 and u3 draws 100 to 998.
        int start = 0;
        int end = 11;

        if ("mode=dynamic&code=u2".Equals(test.sageParams))
        {
            start = 10;
            end = 100;
        }
        if ("mode=dynamic&code=u3".Equals(test.sageParams))
        {
            start = 100;
            end = 999;
        }

        var number1 = UnityEngine.Random.Range(start, end);
        var number2 = UnityEngine.Random.Range(start, end);
        q.content = number1.ToString() + "  ?  " + number2.ToString();

        bool isU6 = "mode=dynamic&code=u6".Equals(test.sageParams);
        // Every question draws a coin flip, but it is read only for u6, so a u6 test mixes sum and
        // difference questions.
        bool u6Sum = UnityEngine.Random.Range(0, 2) == 0;
        bool u6Difference = !u6Sum;

        if ("mode=dynamic&code=u4".Equals(test.sageParams) || (isU6 && u6Sum))
        {
            var number1a = UnityEngine.Random.Range(0, 11);
            var number1b = UnityEngine.Random.Range(0, 11);
            var number2a = UnityEngine.Random.Range(0, 11);
            var number2b = UnityEngine.Random.Range(0, 11);
            number1 = number1a + number1b;
            number2 = number2a + number2b;
            q.content = number1a.ToString()
                + " + " + number1b.ToString()
                + " ? " + number2a.ToString()
                + " + " + number2b.ToString();
        }
        if ("mode=dynamic&code=u5".Equals(test.sageParams) || (isU6 && u6Difference))
        {
            var number1a = UnityEngine.Random.Range(0, 11);
            var number1b = UnityEngine.Random.Range(0, 11);
            var number2a = UnityEngine.Random.Range(0, 11);
            var number2b = UnityEngine.Random.Range(0, 11);
            // Max minus Min keeps each difference non-negative, and the larger operand is printed
            // first: drawing 3 and 8 shows "8 - 3" and compares 5.
            number1 = Mathf.Max(number1a, number1b) - Mathf.Min(number1a, number1b);
            number2 = Mathf.Max(number2a, number2b) - Mathf.Min(number2a, number2b);
            q.content = Mathf.Max(number1a, number1b).ToString()
                + " - " + Mathf.Min(number1a, number1b).ToString()
                + " ? " + Mathf.Max(number2a, number2b).ToString()
                + " - " + Mathf.Min(number2a, number2b).ToString();
        }

        // The three ifs cover every outcome, so each question gets exactly one answer worth "1".
        // For example, "2 + 5 ? 4 + 4" compares 7 with 8, so "<" is correct.
        if (number1 < number2)
        {
            q.answers.Add(Answer(q, "<", "1"));
            q.answers.Add(Answer(q, "=", "0"));
            q.answers.Add(Answer(q, ">", "0"));
        }
        if (number1 == number2)
        {
            q.answers.Add(Answer(q, "<", "0"));
            q.answers.Add(Answer(q, "=", "1"));
            q.answers.Add(Answer(q, ">", "0"));
        }
        if (number1 > number2)
        {
            q.answers.Add(Answer(q, "<", "0"));
            q.answers.Add(Answer(q, "=", "0"));
            q.answers.Add(Answer(q, ">", "1"));
        }

        return q;
    }

    /// <summary>
    /// Every answer shares id "id-x" and ord "1"; correctness lives only in the points string.
    /// </summary>
    private static lms.Answer Answer(Question question, string content, string points)
    {
        return new lms.Answer
        {
            id = "id-x",
            question = question,
            ord = "1",
            content = content,
            points = points,
        };
    }
}
