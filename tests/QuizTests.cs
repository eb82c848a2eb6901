// The quizzes and the spelling lessons and double puzzle built on them.
using System;
using System.Collections.Generic;
using System.Linq;
using lms;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class QuizTests
{
    static MathForKidsSage Sage => MathForKidsSage.GetSage();

    static float Points => App.app.points.value;

    /// <summary>
    /// Label returns the name of the first touchable whose component T passes pick; First throws
    /// when none does.
    /// </summary>
    static string Label<T>(Func<T, bool> pick) where T : Component =>
        Player.Touchables().First(kv => kv.Value.GetComponent<T>() is T c && pick(c)).Key;

    static void Tap<T>(Session s, Func<T, bool> pick) where T : Component => s.Do("tap " + Label(pick), "wait 1");

    /// <summary>
    /// When a tile is given it is tapped first, then an answer view whose correctness equals right
    /// is tapped.
    /// </summary>
    static void Answer(Session s, bool right, string tile = null)
    {
        if (tile != null) s.Do("tap " + tile);
        Tap<AnswerView>(s, v => v.answer.IsCorrect() == right);
    }

    static void Test(Session s, string name) => Tap<TestView>(s, v => v.test.name == name);

    static void Set(Session s, string name) => Tap<TestSetView>(s, v => v.testSet.name == name);

    /// <summary>
    /// Open starts a session, waits a second for the menu, opens the set and then the test if one
    /// is named; keepPrefs keeps the saved best score.
    /// </summary>
    static Session Open(string set, string test, string scene = "mathforkids", bool keepPrefs = false)
    {
        var s = new Session(scene, keepPrefs);
        s.Do("wait 1");
        Set(s, set);
        if (test != null) Test(s, test);
        return s;
    }

    /// <summary>
    /// Names keeps the "  name: " lines and strips their 8-character prefix.
    /// </summary>
    static string[] Names(List<string> shown) => shown.Where(l => l.StartsWith("  name: ")).Select(l => l.Substring(8)).ToArray();

    [Fact]
    public void TheMenuShowsSetsAndTestsAndEscapeGoesUpThenQuits()
    {
        var s = new Session("mathforkids");
        Assert.Equal(new[] { "play", "compare" }, Names(s.Do("wait 1", "show")));
        Set(s, "play");
        var play = s.Do("show");
        // The play set lists four tests, a best of 0, and one "full Version" and one "very soon"
        // label.
        Assert.Equal(new[] { "sums", "count", "0-10", "next" }, Names(play));
        Assert.Contains("  scoreBest: best: 0", play);
        Assert.Contains("  fullVersionLabel: full Version", play);
        Assert.Contains("  fullVersionLabel: very soon", play);
        // Escape goes from a set back to the set list, and escape there asks the host to quit.
        Assert.Equal(new[] { "play", "compare" }, Names(s.Do("key escape", "wait 1", "show")));
        s.Do("key escape");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void AnXmlTestScoresSixteenFirstAnswersThenReplaysAndKeepsTheBest()
    {
        var s = Open("play", "sums");
        var tiles = s.Touchables().Where(n => n.StartsWith("question")).ToList();
        // The sums test has 16 question tiles, and the current question has 3 answers.
        Assert.Equal(16, tiles.Count);
        Assert.Contains(s.Do("show"), l => l.EndsWith(" = "));
        QuestionView first = Sage.currentQuestionView;
        Assert.Equal(3, first.answersViews.Count);

        // Only the first answer to a question scores: a wrong first answer costs 20, and the right
        // answer after it adds nothing, leaving -20.
        Answer(s, false);
        Answer(s, true);
        Assert.Equal(-20, Points);
        // A question answered wrong first is darkened to black at 0.75 alpha, while one answered
        // right first becomes fully transparent.
        Assert.Equal(new Color(0, 0, 0, 0.75f), first.GetComponent<SpriteRenderer>().color);

        Answer(s, true, tiles[1]);
        // A right first answer adds 10, from -20 to -10, and removes that tile's picture.
        Assert.Equal(-10, Points);
        Assert.Equal(0, Sage.currentQuestionView.GetComponent<SpriteRenderer>().color.a);
        Assert.DoesNotContain(" " + tiles[1] + "=", s.Do("show").Single(l => l.StartsWith("pictures: ")));
        // The question mark now shows the correct answer's content.
        Assert.Equal(Sage.currentQuestionView.question.correctAnswer.content, Sage.currentQuestionView.questionMarkAnswerView.text1.text);

        foreach (string tile in tiles.Skip(2)) Answer(s, true, tile);
        Assert.Contains("♪ roundComplete", s.Printed);
        s.Do("wait 2");
        // Two seconds after the round completes, the test starts over with 16 questions to answer,
        // all unanswered.
        Assert.Equal(16, Sage.toAnswer);
        Assert.All(Object.FindObjectsOfType<QuestionView>(), q => Assert.Equal(QuestionView.State.unanswerred, q.state));

        // The best score kept is -10 plus 14 more right answers at 10 each, which gives 130.
        Assert.Contains("  scoreBest: best: 130", Open("play", null, keepPrefs: true).Do("show"));
    }

    [Fact]
    public void GeneratedComparisonsAreJudgedRight()
    {
        var s = Open("compare", null);
        foreach (string name in new[] { "10-99", "100-998", "a+b", "a-b", "mix" })
        {
            Test(s, name);
            foreach (QuestionView qv in Object.FindObjectsOfType<QuestionView>())
            {
                // A comparison reads as "left?right"; DataTable.Compute evaluates left-(right),
                // and its sign plus one indexes "<", "=" or ">"; for example, "7?3+5" gives -1, so
                // "<" must be correct.
                string[] sides = qv.question.content.Split('?');
                int d = Math.Sign(Convert.ToInt32(new System.Data.DataTable().Compute(sides[0] + "-(" + sides[1] + ")", null)));
                Assert.Equal(new[] { "<", "=", ">" }[d + 1], qv.question.answers.Single(a => a.IsCorrect()).content);
            }
            float points = Points;
            Answer(s, true);
            // A right first answer in each comparison test adds 10 points.
            Assert.Equal(points + 10, Points);
            // Two escapes lead back to the test list for the next test.
            s.Do("key escape", "key escape", "wait 1");
        }
    }

    [Fact]
    public void TheCountingTestShowsTheToysItAsksAbout()
    {
        var s = Open("play", "count");
        var toys = Player.Touchables().Where(kv => kv.Value.GetComponent<Touchable>().tapEvent == "toyView")
            .Select(kv => kv.Value.GetComponent<SpriteRenderer>().sprite).ToList();
        lms.Answer right = Sage.currentQuestionView.question.correctAnswer;
        // The correct answer reads "n1,n2", the number of shown toys matching toy1 and toy2; for
        // example, three of toy1 and two of toy2 give "3,2".
        Assert.Equal(right.content, toys.Count(t => t == right.toy1) + "," + toys.Count(t => t == right.toy2));
        Answer(s, true);
        Assert.Equal(10, Points);
    }

    [Fact]
    public void ALockedTestOpensTheShopAndStaysLockedASoonOneDoesNothing()
    {
        var s = Open("play", "0-10");
        // Buying without payment prints a line ending ": not paid".
        Assert.Contains(s.Do("tap buyFullVersion"), l => l.EndsWith(": not paid"));
        s.Do("key escape", "wait 1");
        // A locked test opens the shop, while "next" stays on the title screen and the game keeps
        // waiting to start.
        Test(s, "0-10");
        Assert.Equal("screenShop", OneScreen.os.screenName);
        s.Do("key escape", "wait 1");
        Test(s, "next");
        Assert.Equal("screenTitle", OneScreen.os.screenName);
        Assert.Equal(App.State.GameWaitToStart, App.app.state);
    }

    [Fact]
    public void SpellingLessonsHideALetterAndEveryLessonHasItsWords()
    {
        var s = new Session("spelling");
        Assert.Equal(new[] { "u-ó", "ż-rz-sz", "h-ch" }, Names(s.Do("wait 1", "show")));
        Set(s, "ż-rz-sz");
        var menu = s.Do("show");
        // The ż-rz-sz set has six lessons, and five of them are marked full version.
        Assert.Equal(Enumerable.Range(1, 6).Select(i => "lekcja " + i), Names(menu));
        Assert.Equal(5, menu.Count(l => l.EndsWith("full Version")));
        Test(s, "lekcja 2");
        Assert.Equal("screenShop", OneScreen.os.screenName);
        s.Do("key escape", "wait 1");
        Test(s, "lekcja 1");
        Question q = Sage.currentQuestionView.question;
        // The answers are the set's three spellings, and putting the right one in place of "?"
        // gives a word from allWords.
        Assert.Equal(new[] { "ż", "rz", "sz" }, q.answers.Select(a => a.content));
        string right = q.answers.Single(a => a.IsCorrect()).content;
        Assert.Contains(q.content.Replace("?", right), PolishOrtographyTool.allWords);
        Answer(s, true);
        Assert.Equal(right, Sage.currentQuestionView.questionMarkAnswerView.text1.text);
        // A wrong first answer costs 20, so after the earlier +10 the score is -10.
        Answer(s, false, Label<QuestionView>(v => v.state == QuestionView.State.unanswerred));
        Assert.Equal(-10, Points);
        s.Do("key escape", "key escape", "wait 1");
        Test(s, "lekcja 1");
        // Opening lesson 1 again gives it 16 questions.
        Assert.Equal(16, Sage.currentTest.questions.Count());

        // With payment faked, lesson 6 of each of the two sets opens 16 questions, each with a gap
        // to fill.
        Store.AppStore.SetPaidForTest(true);
        try
        {
            foreach (string set in new[] { "ż-rz-sz", "h-ch" })
            {
                s = Open(set, "lekcja 6", "spelling");
                var shown = Object.FindObjectsOfType<QuestionView>();
                Assert.Equal(16, shown.Length);
                Assert.All(shown, x => Assert.Contains("?", x.question.content));
            }
        }
        finally { Store.AppStore.SetPaidForTest(false); }
    }

    [Fact]
    public void ADoublePuzzleQuestionShowsItsToyCutAndThePiecesAsAnswers()
    {
        var s = new Session("doublepuzzle");
        var menu = s.Do("wait 1", "show");
        Assert.Equal(new[] { "animals", "toys", "food", "clothes", "school", "mix" }, Names(menu));
        // No double puzzle test is marked full version.
        Assert.DoesNotContain(menu, l => l.EndsWith("full Version"));
        Test(s, "food");
        Sprite toy = Sage.currentQuestionView.question.toysData[0].toy;
        GameObject shown = Player.Touchables().Single(kv => kv.Value.GetComponent<Touchable>().tapEvent == "toyView").Value;
        Assert.Equal(toy, shown.GetComponent<SpriteRenderer>().sprite);
        // The single toy view shows the question's first toy at three times its scale, and every
        // answer view uses that sprite as its background and can be dragged.
        Assert.Equal(3, shown.transform.localScale.x);
        Assert.All(Sage.currentQuestionView.answersViews, a => Assert.True(a.background.sprite == toy && a.touchable.isDragable));
    }
}
