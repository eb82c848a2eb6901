/*
 * Runs a math game's menus and rounds. ShowMenuFor clears old tiles and lays out a test set's
 * subsets and tests in a three-column grid, and OnTap routes taps to subsets, tests, questions,
 * answers or the shop. Starting a test fills its questions with a generator chosen from
 * sageParams, switches to the play screen and builds a 4×4 grid of question views. Only the first
 * answer on each question scores and decrements toAnswer, which IsRoundCompleted reads. Escape
 * steps back from the game to pause, then to the menu, then to the parent set, and finally quits.
 */
using lms;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Serializable lets Unity show and save these skin fields in the inspector, where the sprites,
/// highlighter prefab and root test set id are assigned.
/// </summary>
[System.Serializable]
public class MathForKidsSageSkin
{
    public string rootTestSetId;
    public Sprite answerUntouched;
    public Sprite answerCorrect;
    public Sprite answerIncorrect;
    public List<Sprite> backgroundPuzzleSprites;
    public GameObject questionViewHighlighter2;
    public Sprite answerCorrectConfetti;
}

public class MathForKidsSage : Sage
{
    public MathForKidsSageSkin skin;
    public Emitter questionViewsEmitter;
    public Emitter testSetViewsEmitter;
    public Emitter testViewsEmitter;
    public Emitter answersViewsEmitter;
    public Emitter toyViewsEmitter;
    public TestSet currentTestSet;
    public Test currentTest;
    public QuestionView currentQuestionView;
    /// <summary>
    /// coverTileSize is the cell size of the 4×4 question grid, columns is the menu grid's column
    /// count, and menuOneWidth and menuOneHeight size each menu cell.
    /// </summary>
    public static float coverTileSize = 132;
    public static int columns = 3;
    private float menuOneWidth = 320;
    private float menuOneHeight = 230;
    public RandomList<Sprite> puzzleBackgroundSprites;
    /// <summary>
    /// Counts questions in the round that have no first answer yet; it is set to 16 when a round is
    /// built, and the round counts as complete at zero or below.
    /// </summary>
    public int toAnswer;
    private GameObject questionViewHighlighter;

    public void Start()
    {
        // The isPlaying guard keeps the test set from loading when Start runs outside play mode.
        if (Application.isPlaying)
        {
            currentTestSet = lms.Lms.GetTestSet(skin.rootTestSetId);
            ShowMenuFor(currentTestSet);
        }
    }
    
    public static MathForKidsSage GetSage()
    {
        return App.app.sage as MathForKidsSage;
    }

    public override bool IsRoundCompleted()
    {
        return toAnswer <= 0;
    }

    public override bool LevelSuccessed()
    {
        return false;
    }

    public override void Init()
    {
        base.Init();

        InitEmittersPointers();

        currentTestSet = lms.Lms.GetTestSet(skin.rootTestSetId);

        ShowMenuFor(currentTestSet);

        // The highlighter is instantiated once per Init, tagged at Sage lifetime and parented
        // under "root"; ShowQuestion moves it onto the selected question.
        questionViewHighlighter = Instantiate(skin.questionViewHighlighter2) as GameObject;
        questionViewHighlighter.MarkAsSageGo(SageGo.LiveLevel.Sage); 
        Go.SetParentGameObject(questionViewHighlighter, "root");
    }

    public override void CreateSageGameObjects()
    {
        base.CreateSageGameObjects();

        InitEmittersPointers();
        InitToysSprites();

        currentTestSet = lms.Lms.GetTestSet(skin.rootTestSetId);

        ShowMenuFor(currentTestSet);
    }

    public void InitEmittersPointers()
    {
        // testSetViewsEmitter works as the done flag, so the scene lookups and pool preparation
        // run only on the first call from Init or CreateSageGameObjects.
        if (testSetViewsEmitter != null)
        {
            return;
        }

        questionViewsEmitter = GetEmitter("QuestionViewsEmitter", 10);
        testSetViewsEmitter = GetEmitter("TestSetViewsEmitter", 0);
        testViewsEmitter = GetEmitter("TestViewsEmitter", 6);
        answersViewsEmitter = GetEmitter("AnswerViewsEmitter", 6);
        toyViewsEmitter = GetEmitter("ToysEmitter", 20);

        questionViewsEmitter = GetEmitter("QuestionViewsEmitter", 32);
    }

    public Emitter GetEmitter(string goName, int poolSize)
    {
        // GameObject.Find returns null when no active object has that exact name, and GetComponent
        // would then throw, so every named emitter must be active in the scene.
        var result = GameObject.Find(goName).GetComponent<Emitter>();
        result.PreparePool(poolSize);
        return result;
    }

    private void InitToysSprites()
    {
        // Toy sprites are reloaded on every call, but the background list is built and shuffled
        // only once, so later rounds keep drawing from the same RandomList.
        toyViewsEmitter.ensureReloadSprites();

        if (puzzleBackgroundSprites != null)
        {
            return;
        }

        puzzleBackgroundSprites = new RandomList<Sprite>();
        foreach (Sprite s in skin.backgroundPuzzleSprites)
        {
            puzzleBackgroundSprites.Add(s);
        }
        puzzleBackgroundSprites.Shuffle();
    }

    internal override void OnEscapeKeyDown()
    {
        // Cases are checked in priority order: a running or transitioning game pauses; a paused
        // game or the shop returns to the current menu; a nested set goes to its parent; only the
        // root menu quits.
        if (App.app.state == App.State.GameInProgress || App.app.state == App.State.GameFxTransition)
        {
            ShowPauseToResume();
            return;
        }

        if (App.app.state == App.State.GamePaused)
        {
            ShowMenuFor(currentTestSet);
            return;
        }

        if (OneScreen.os.screenName.Equals(OneScreen.screenShopName))
        {
            ShowMenuFor(currentTestSet);
            return;
        }

        if (currentTestSet.parent != null)
        {
            ShowMenuFor(currentTestSet.parent);
            return;
        }

        Application.Quit();
    }

    public override void OnTap(Touchable touchable)
    {
        // Dispatch is by the touchable's tapEvent string; the first match returns, and unmatched
        // events fall through to the base handler.
        if ("testSet".Equals(touchable.tapEvent))
        {
            var tsv = touchable.gameObject.GetComponent<TestSetView>();
            ShowMenuFor(tsv.testSet);
            return;
        }

        if ("test".Equals(touchable.tapEvent))
        {
            var tv = touchable.gameObject.GetComponent<TestView>();
            // Tests marked Soon ignore taps, and tests limited to the full version open the shop
            // instead of starting.
            if (tv.test.Soon())
            {
                return;
            }
            if (tv.test.FullVersionOnly())
            {
                OneScreen.ShowShop();
                return;
            }
            ShowTest(tv.test);
            return;
        }

        if ("question".Equals(touchable.tapEvent))
        {
            var qv = touchable.gameObject.GetComponent<QuestionView>();
            ShowQuestion(qv);
            return;
        }

        if ("answerView".Equals(touchable.tapEvent))
        {
            OnAnswerClick(touchable);
            return;
        }

        if ("toyView".Equals(touchable.tapEvent))
        {
            balloonsParams.Fireworks2(touchable.gameObject, skin.answerCorrectConfetti, 5);
            return;
        }

        if ("showFullAdd".Equals(touchable.tapEvent))
        {
            LogToButton("showFullAd");
            LogToButton("showFullAd2, enabled:  " + AdmobAd.Instance().IsAdEnabled());
            return;
        }


        base.OnTap(touchable);
    }

    public static void LogToButton(string s)
    {
    }

    private void OnAnswerClick(Touchable touchable)
    {
        var av = touchable.gameObject.GetComponent<AnswerView>();
        if (av == null)
        {
            return;
        }
        if (av.answer == null)
        {
            return;
        }
        // Only untouched answers react, so tapping an answer again after its state is set does
        // nothing.
        if (av.answer.state != lms.Answer.State.untouched)
        {
            return;
        }
        // firstTime is read before any state changes, so only the first answer on a question
        // changes points, question state and toAnswer. Later taps still play sounds and mark the
        // answer: wrong then right nets -20, and the question stays incorrect.
        bool firstTime = currentQuestionView.state == QuestionView.State.unanswerred;

        if (av.answer.IsCorrect())
        {
            App.PlayOneShot(App.app.lms.sounds.correctAnswer);
            av.SetState(lms.Answer.State.correct);
            balloonsParams.Fireworks2(av.gameObject, skin.answerCorrectConfetti, 8);
            if (firstTime)
            {
                App.app.points.SetValueToAdd(10);
                // SaveHiScores receives the current value plus the 10 just queued through
                // SetValueToAdd.
                currentTest.SaveHiScores(App.app.points.value + 10);
                currentQuestionView.SetState(QuestionView.State.correct);

                toAnswer--;
                CheckRoundState();
            }
        }
        else
        {
            App.PlayOneShot(App.app.lms.sounds.incorrectAnswer);
            av.SetState(lms.Answer.State.incorrect);
            if (firstTime)
            {
                App.app.points.SetValueToAdd(-20);
                currentQuestionView.SetState(QuestionView.State.incorrect);

                toAnswer--;
                CheckRoundState();
            }
        }

        // The question-mark slot is filled only by a correct answer, on any attempt.
        if (currentQuestionView.questionMarkAnswerView != null && av.answer.IsCorrect())
        {
            currentQuestionView.userAnswer = av.answer;
            currentQuestionView.questionMarkAnswerView.SetAnswer(av.answer);
        }
    }

    private void ShowQuestion(QuestionView qv)
    {
        Touchable.ReleaseAllSwips();

        // Hiding the previous view first keeps a single question shown; the highlighter then moves
        // to the new view's x and y with z fixed at 0.
        if (currentQuestionView != null)
        {
            currentQuestionView.Hide();
        }
        currentQuestionView = qv;

        Go.SetXY(questionViewHighlighter, new Vector3(currentQuestionView.transform.position.x, currentQuestionView.transform.position.y, 0));
        currentQuestionView.Show(this);
    }

    private void ShowTest(Test test)
    {
        currentTest = test;
        
        // The generator is picked by substring in this order, with "mode=dynamic" checked first; a
        // test matching none is read from XML.
        if (test.sageParams.Contains("mode=dynamic"))
        {
            LmsMathForKidsSage.CreateTest(currentTest);
        }
        else if (test.sageParams.Contains("DoublePuzzle"))
        {
            DoublePuzzleTool.CreateTest(currentTest);
        }
        else if (test.sageParams.Contains("PolishOrtography"))
        {
            PolishOrtographyTool.CreateTest(currentTest);
        }
        else
        {
            XmlFiller.ReadTestFromXmlNode(currentTest);
        }

        OneScreen.SetCameraAtScreen(OneScreen.screenPlay);

        App.app.points.Restart();
        App.app.state = App.State.GameInProgress;

        RecreateRoundPieces(0);
    }


    public override void CreateRoundPieces(int level)
    {
        if (currentTest == null)
        {
            return;
        }

        InitToysSprites();

        // Each round draws a random background from the shuffled list for the "puzzleImage"
        // sprite.
        GameObject.Find("puzzleImage").GetComponent<SpriteRenderer>().sprite = puzzleBackgroundSprites.Random();

        // All three pools are emptied before new views are taken, so no view from the previous
        // round stays on screen.
        questionViewsEmitter.AllBackToPool();
        answersViewsEmitter.AllBackToPool();
        toyViewsEmitter.AllBackToPool();

        Vector2 elementsCount = new Vector2(4, 4);

        var statementSet = currentTest.GetStatementSet();

        // 16 matches the 4×4 grid below, and the stored high score starts the round at 0.
        toAnswer = 16;
        currentTest.SaveHiScores(0);

        QuestionView firstQv = null;
        int qvIndex = -1;
        // x is the outer loop and y the inner, so qvIndex 0 is cell (0,0), which becomes the first
        // question shown.
        for (int x = 0; x < elementsCount.x; x++)
        {
            for (int y = 0; y < elementsCount.y; y++)
            {
                qvIndex++;
                var qvGo = questionViewsEmitter.GetOne().gameObject;
                qvGo.SetCollidorEnable(true);
                Go.SetParentGameObject(qvGo, "puzzles");
                TableLayoutManager.SetPosition(qvGo, x, y, (int)elementsCount.x, (int)elementsCount.y, coverTileSize);

                var qv = qvGo.GetComponent<QuestionView>();
                qv.userAnswer = null;
                qv.SetQuestionAndAddAnswers(this, statementSet);
                qv.SetState(QuestionView.State.unanswerred);
                if (qvIndex == 0)
                {
                    firstQv = qv;
                }
            }
        }

        ShowQuestion(firstQv);
    }

    public void ShowMenuFor(TestSet testSet)
    {
        if (testSet == null)
        {
            return;
        }
        // Resetting timeScale, setting the wait state and pausing the timer put the app in menu
        // mode, whatever screen it came from.
        Time.timeScale = 1;
        OneScreen.SetCameraAtScreen(App.screenTitleName);

        App.app.state = App.State.GameWaitToStart;
        App.app.timer.tickingMode = Counter.TickingMode.Paused;

        // Old tiles are thrown out before new ones are placed, and clearing currentTest makes
        // CreateRoundPieces do nothing until a test is chosen.
        Fxy.OutCurrentTestSetViews(typeof(TestSetView));
        Fxy.OutCurrentTestSetViews(typeof(TestView));

        currentTest = null;
        currentTestSet = testSet;

        if (testSet.subsets.Count > 0)
        {
            ShowMenuFromSubsets(testSet);
        }
        if (testSet.tests.Count > 0)
        {
            ShowMenuFromTests(testSet);
        }
    }

    /// <summary>
    /// Ceiling division of count by columns: 7 items in 3 columns gives ((7-1)/3)+1 = 3 rows. For 0
    /// items it gives 1 from integer truncation.
    /// </summary>
    public static int CalculateRows(int columns, int count)
    {
        return ((count - 1) / columns) + 1;
    }

    private void ShowMenuFromTests(TestSet testSet)
    {
        // Tiles fill row by row: with 3 columns, index 4 lands in row 1, column 1, and the total
        // row count comes from CalculateRows.
        int rows = CalculateRows(columns, testSet.tests.Count);

        int index = -1;
        foreach (Test test in testSet.tests)
        {
            index++;
            var go = testViewsEmitter.GetOne().gameObject;
            Go.SetParentGameObject(go, "menuTiles");
            int r = index / columns;
            int c = index % columns;
            TableLayoutManager.SetPosition2(go, c, r, columns, rows, menuOneWidth, menuOneHeight);
            var tv = go.GetComponent<TestView>();
            tv.SetTest(test);
            Fxy.ThrowIn(go);
        }
    }

    private void ShowMenuFromSubsets(TestSet testSet)
    {
        // Same layout as ShowMenuFromTests, but with TestSetView tiles for child sets.
        int rows = CalculateRows(columns, testSet.subsets.Count);

        int index = -1;
        foreach (TestSet subset in testSet.subsets)
        {
            index++;
            var go = testSetViewsEmitter.GetOne().gameObject;
            Go.SetParentGameObject(go, "menuTiles");
            int r = index / columns;
            int c = index % columns;
            TableLayoutManager.SetPosition2(go, c, r, columns, rows, menuOneWidth, menuOneHeight);
            var tsv = go.GetComponent<TestSetView>();
            tsv.SetTestSet(subset);
            Fxy.ThrowIn(go);
        }
    }

    public override void GoToMenu(Touchable touchable)
    {
        Time.timeScale = 1;
        ShowMenuFor(currentTestSet);
    }

    internal override void OnPurchaseFullVersion()
    {
        // Passing true includes inactive TestViews, so hidden menu tiles are revalidated too; a
        // purchase made from the shop screen then returns to the menu.
        foreach (var tv in App.app.rootGo.GetComponentsInChildren<TestView>(true))
        {
            tv.Validate();
        }

        if (OneScreen.os.screenName.Equals(OneScreen.screenShopName))
        {
            ShowMenuFor(currentTestSet);
        }
    }

    public override void OnRemovePurchase()
    {
        // Without the true flag, only active TestViews are revalidated here.
        foreach (var tv in App.app.rootGo.GetComponentsInChildren<TestView>())
        {
            tv.Validate();
        }
    }
}
