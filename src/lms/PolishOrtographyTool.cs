/*
 * Builds Polish spelling lessons. DynamicTestSet creates three letter-group subsets with six tests
 * each, and CreateTest fills a test with 16 questions that hide one spelling behind "?".
 * InitAllWords loads the "words" text resource once and sorts each line into shared static buckets
 * by the spellings it contains. SixteenWordsWith picks words from those buckets by the test's
 * answerValues and level, and AddAnswerToQuestion builds the question text and its scored options.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace lms
{
    public class PolishOrtographyTool
    {
        /// <summary>
        /// The buckets stay null until InitAllWords runs, and allWords doubles as the loaded flag.
        /// </summary>
        public static IList<string> allWords;
        public static IList<string> hWords;
        public static IList<string> chWords;
        public static IList<string> uWords;
        public static IList<string> oWords;
        public static IList<string> rzWords;
        public static IList<string> szWords;
        public static IList<string> zWords;

        /// <summary>
        /// These strings are both the answer options split into each test's statement set and the
        /// key compared against test.answerValues to pick words and answers.
        /// </summary>
        public static string ValuesU = "u;ó";
        public static string ValuesH = "h;ch";
        public static string ValuesRZ = "rz;sz;ż";

        public static TestSet DynamicTestSet(string testSetId)
        {
            TestSet result = new TestSet();
            result.id = "noId";
            result.name = "dynamic";
            result.ord = "1";
            result.parent = null;

            AddTestSetOf6Tests(result, 0, "u-ó", ValuesU);
            AddTestSetOf6Tests(result, 1, "ż-rz-sz", ValuesRZ);
            AddTestSetOf6Tests(result, 2, "h-ch", ValuesH);

            return result;
        }

        private static void AddTestSetOf6Tests(TestSet parent, int ord, string letters, string answerValues)
        {
            var outSet = new TestSet();
            outSet.id = "noId";
            outSet.name = letters;
            outSet.ord = ord.ToString();
            outSet.parent = parent;
            parent.subsets.Add(outSet);
            string productId = "free";
            for (int i = 0; i < 6; i++)
            {
                // Only lesson 0 is free; lessons 1 to 5 get the fullVersion product, and level i
                // later selects the slice of words each lesson uses.
                productId = i < 1 ? "free" : "fullVersion";
                var test = new Test(letters + i.ToString());
                test.ord = i.ToString();
                test.testSet = outSet;
                test.name = "lekcja " + (i+1);
                test.sageParams = "PolishOrtography";
                test.answerValues = answerValues;
                test.dynamicStatementSet = new StatementSet();
                var values = answerValues.Split(new char[] { ';' });
                foreach (string v in values)
                {
                    test.dynamicStatementSet.statements.Add(v);
                }
                test.level = i;
                test.visualType = Test.questionMark;
                test.productId = productId;


                outSet.tests.Add(test);
            }
        }

        public static void InitAllWords()
        {
            if (allWords != null)
            {
                return;
            }
            allWords = TextAssetLines("words");
            hWords = new List<string>();
            chWords = new List<string>();
            uWords = new List<string>();
            oWords = new List<string>();
            rzWords = new List<string>();
            szWords = new List<string>();
            zWords = new List<string>();
            foreach (string w in allWords)
            {
                // A word can fall into several buckets, such as one holding both "rz" and "u". The
                // h bucket skips "ch" words because every "ch" word also contains "h".
                if (w.Contains("h") && !w.Contains("ch"))
                {
                    hWords.Add(w);
                }
                if (w.Contains("ch"))
                {
                    chWords.Add(w);
                }
                if (w.Contains("u"))
                {
                    uWords.Add(w);
                }
                if (w.Contains("ó"))
                {
                    oWords.Add(w);
                }
                if (w.Contains("rz"))
                {
                    rzWords.Add(w);
                }
                if (w.Contains("sz"))
                {
                    szWords.Add(w);
                }
                if (w.Contains("ż"))
                {
                    zWords.Add(w);
                }
            }
            Debug.Log("u: " + uWords.Count + " rz: " + rzWords.Count + " h: " + hWords.Count + " ch: " + chWords.Count + " ó: " + oWords.Count + " sz: " + szWords.Count + " ż: " + zWords.Count);
        }

        internal static void CreateTest(Test test)
        {
            // The buckets must be loaded before SixteenWordsWith indexes them; after the first
            // load this call returns at once.
            InitAllWords();
            var words = SixteenWordsWith(test);
            // Clearing first keeps the test at exactly 16 questions when it is played again.
            test.questions.Clear();

            for (int i = 0; i < 16; i++)
            {
                AddQuestion(test, words[i], i);
            }
        }

        public static string[] TextAssetLines(string fileName)
        {
            TextAsset textAsset = Resources.Load(fileName) as TextAsset;
            string content = textAsset.ToString();
            // Lines are split on '\n' only, so each entry is one stored line of the resource.
            return content.Split(new char[] { '\n' });
        }

        private static IList<string> SixteenWordsWith(Test test)
        {
            IList<string> result = new List<string>();
            if (ValuesU.Equals(test.answerValues))
            {
                PolishOrtographyLessons.AddWordsWitU(result, test);
            }
            if (ValuesRZ.Equals(test.answerValues))
            {
                // A ż-rz-sz lesson takes 7 rz, 7 ż and 2 sz words from consecutive slices; level 2
                // reads rz and ż indexes 14–20 and sz indexes 4–5. Levels 0 to 5 need at least 42
                // rz and ż words and 12 sz words.
                int start = test.level * 7;
                for (int i = start; i < start + 7; i++)
                {
                    result.Add(rzWords[i]);
                }
                for (int i = start; i < start + 7; i++)
                {
                    result.Add(zWords[i]);
                }
                for (int i = test.level * 2; i < (test.level * 2) + 2; i++)
                {
                    result.Add(szWords[i]);
                }
            }
            if (ValuesH.Equals(test.answerValues))
            {
                // An h-ch lesson takes 8 h and 8 ch words starting at level × 8; level 5 reads
                // indexes 40–47, so each bucket needs at least 48 words.
                int start = test.level * 8;
                for (int i = start; i < start + 8; i++)
                {
                    result.Add(hWords[i]);
                }
                for (int i = start; i < start + 8; i++)
                {
                    result.Add(chWords[i]);
                }
            }
            // The groups were appended in blocks, so shuffling mixes them across the grid.
            Randomizer.ShuffleList(ref result);

            return result;
        }

        private static void AddQuestion(Test test, string word, int ord)
        {
            var q = new Question();
            q.id = "a";
            q.test = test;
            q.ord = ord.ToString();
            q.shuffleAnswers = false;
            q.answerSetId = test.answerSetId;

            AddAnswerToQuestion(q, word);
            
            test.questions.Add(q);
        }

        private static void AddAnswerToQuestion(Question question, string word)
        {
            // Spellings are tested in a fixed order, and a word holding several is asked about the
            // first match: ó before u, ż before rz before sz, ch before h. A word matching no
            // branch keeps null content and gets no answers.
            if (ValuesU.Equals(question.test.answerValues))
            {
                if (word.Contains("ó"))
                {
                    question.content = ZrobPytanie(word, "ó");
                    question.answers.Add(Answer(question, "u", "0"));
                    question.answers.Add(Answer(question, "ó", "1"));
                }
                else
                    if (word.Contains("u"))
                    {
                        question.content = ZrobPytanie(word, "u");
                        question.answers.Add(Answer(question, "u", "1"));
                        question.answers.Add(Answer(question, "ó", "0"));
                    }
            }
            if (ValuesRZ.Equals(question.test.answerValues))
            {
                if (word.Contains("ż"))
                {
                    question.content = ZrobPytanie(word, "ż");
                    question.answers.Add(Answer(question, "ż", "1"));
                    question.answers.Add(Answer(question, "rz", "0"));
                    question.answers.Add(Answer(question, "sz", "0"));
                }
                else
                    if (word.Contains("rz"))
                    {
                        question.content = ZrobPytanie(word, "rz");
                        question.answers.Add(Answer(question, "ż", "0"));
                        question.answers.Add(Answer(question, "rz", "1"));
                        question.answers.Add(Answer(question, "sz", "0"));
                    }
                    else
                        if (word.Contains("sz"))
                        {
                            question.content = ZrobPytanie(word, "sz");
                            question.answers.Add(Answer(question, "ż", "0"));
                            question.answers.Add(Answer(question, "rz", "0"));
                            question.answers.Add(Answer(question, "sz", "1"));
                        }
            }
            if (ValuesH.Equals(question.test.answerValues))
            {
                if (word.Contains("ch"))
                {
                    question.content = ZrobPytanie(word, "ch");
                    question.answers.Add(Answer(question, "h", "0"));
                    question.answers.Add(Answer(question, "ch", "1"));
                }
                else
                    if (word.Contains("h"))
                    {
                        question.content = ZrobPytanie(word, "h");
                        question.answers.Add(Answer(question, "h", "1"));
                        question.answers.Add(Answer(question, "ch", "0"));
                    }
            }
        }

        private static string ZrobPytanie(string word, string hidden)
        {
            // Only the first occurrence is hidden: "góra" with "ó" gives "g?ra", and "ucho" with
            // "ch" gives "u?o".
            int i = word.IndexOf(hidden);
            return word.Substring(0, i) + "?" + word.Substring(i + hidden.Length);
        }

        private static lms.Answer Answer(Question question, string content, string points)
        {
            return new Answer
            {
                id = "id-x",
                question = question,
                ord = "1",
                content = content,
                points = points,
            };
        }

        /// <summary>
        /// Places each new answer view in a single row, at the column equal to the number of views
        /// already added, in 170-unit cells, and records it on the question view.
        /// </summary>
        AnswerView AddOneAnswerView(QuestionView qv, Answer answer, int answersCount)
        {
            var answerGo = MathForKidsSage.GetSage().answersViewsEmitter.GetOne().gameObject;
            Go.SetParentGameObject(answerGo, "answers");
            TableLayoutManager.SetPosition(answerGo, qv.answersViews.Count, 0, answersCount, 1, 170);
            var av = answerGo.GetComponent<AnswerView>();
            av.SetAnswer(answer);
            qv.answersViews.Add(av);
            return av;
        }

        /// <summary>
        /// Shows the question's first toy sprite in a pooled toy view under "questionContent",
        /// multiplies its current scale by 3, throws it in and tracks it in the question's toy
        /// views.
        /// </summary>
        public static void ThrowInCuttetToy(QuestionView questionView)
        {
            var sage = MathForKidsSage.GetSage();
            var cuttetGo = sage.toyViewsEmitter.GetOne();
            cuttetGo.GetComponent<SpriteRenderer>().sprite = questionView.question.toysData[0].toy;
            Go.SetParentAtZero(cuttetGo.gameObject, "questionContent");
            cuttetGo.transform.localScale *= 3;
            Fxy.ThrowIn(cuttetGo.gameObject);
            questionView.toysViews.Add(cuttetGo);
        }
    }
}
