// The quiz scenes: the shell with the menu on the title screen, the five view emitters and
// their prefabs, the puzzle and the right column. MathForKids reads its menu from Resources; Spelling and
// DoublePuzzle are the two menus lms.Lms builds in code.
using System.Collections.Generic;
using UnityEngine;

namespace Scenes
{
    public static class MathForKids
    {
        public const string Name = "mathforkids";

        public static void Build() => Make("quiz");

        /// <summary>
        /// Shared by the three quiz scenes. rootTestSetId selects which menu is shown.
        /// </summary>
        public static void Make(string rootTestSetId)
        {
            MathForKidsSage sage = AppShell.Build<MathForKidsSage>();
            GameObject shop = GameObject.Find("shopButtons");
            // The shop group moves to the lower right. Every other direct child of Title is then
            // deactivated; the parent check leaves grandchildren untouched.
            shop.transform.localPosition = new Vector3(450, -350, 0);
            foreach (Transform t in AppShell.Title.GetComponentsInChildren<Transform>())
                if (t.parent == AppShell.Title.transform && t.gameObject != shop) t.gameObject.SetActive(false);
            // This hides the play screen's newGame button.
            GameObject.Find("newGame").SetActive(false);
            Counter timer = GameObject.Find("timer").GetComponent<Counter>();
            // Setting both modes stops the timer from ticking at all.
            timer.initialTickingMode = timer.tickingMode = Counter.TickingMode.None;
            Kit.Obj("menuTiles", AppShell.Title);

            GameObject highlighter = Kit.Prefab("highlighter");
            // The highlighter prefab is placed at the play screen's position, (2000, 0).
            highlighter.transform.position = AppShell.Play.transform.position;
            highlighter.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("highlighter");
            sage.skin = new MathForKidsSageSkin
            {
                rootTestSetId = rootTestSetId, answerUntouched = Kit.Sprite("answerUntouched"), answerCorrect = Kit.Sprite("answerCorrect"),
                answerIncorrect = Kit.Sprite("answerIncorrect"), backgroundPuzzleSprites = Kit.Sprites("puzzle", 3),
                questionViewHighlighter2 = highlighter, answerCorrectConfetti = Kit.Sprite("confetti")
            };

            Kit.Obj("puzzles", AppShell.Play, -300, 0);
            // The puzzle image shares the puzzles spot but sits at z 1, behind it.
            Kit.Obj("puzzleImage", AppShell.Play, -300, 0, 1).AddComponent<SpriteRenderer>();
            GameObject column = Kit.Obj("playRightColumn", AppShell.Play, 300, 0);
            Kit.Obj("questionContent", column, 0, 150);
            Kit.Obj("answers", column, 0, -150);

            GameObject question = Tile("question", "question", 130, 130);
            question.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("cover");
            lms.QuestionView qv = question.AddComponent<lms.QuestionView>();
            qv.answersViews = new List<lms.AnswerView>();
            qv.toysViews = new List<EmittedGo>();
            // The view emitters live under Root; their parent names refer to objects found by
            // name, such as "puzzles", "answers" and "menuTiles".
            Kit.Emitter("QuestionViewsEmitter", AppShell.Root, question, "puzzles");

            GameObject answer = Tile("answer", "answerView", 150, 100);
            answer.AddComponent<lms.AnswerView>();
            Kit.Obj("background", answer).AddComponent<SpriteRenderer>();
            Kit.Obj("toy1", answer).AddComponent<SpriteRenderer>();
            Kit.Obj("toy2", answer).AddComponent<SpriteRenderer>();
            Kit.Text("text1", answer, 0, 0, "");
            Kit.Text("text2", answer, 0, 0, "");
            Kit.Emitter("AnswerViewsEmitter", AppShell.Root, answer, "answers");

            GameObject test = Tile("test", "test", 300, 200);
            test.AddComponent<TestView>();
            string[] texts = { "name", "scoreLast", "scoreBest", "fullVersionLabel" };
            // The four test texts stack at y 60, 20, -20 and -60.
            for (int i = 0; i < texts.Length; i++) Kit.Text(texts[i], test, 0, 60 - 40 * i, "");
            Kit.Emitter("TestViewsEmitter", AppShell.Root, test, "menuTiles");

            GameObject testSet = Tile("testSet", "testSet", 300, 200);
            testSet.AddComponent<TestSetView>();
            Kit.Text("name", testSet, 0, 0, "");
            Kit.Emitter("TestSetViewsEmitter", AppShell.Root, testSet, "menuTiles");

            GameObject toy = Tile("toyView", "toyView", 60, 60);
            toy.AddComponent<SpriteRenderer>();
            Kit.Emitter("ToysEmitter", AppShell.Root, toy, "questionContent", Kit.Sprites("toy", 10));
        }

        /// <summary>
        /// Makes a tappable prefab whose tap event is given and whose box has the given size.
        /// </summary>
        static GameObject Tile(string name, string tapEvent, float w, float h)
        {
            GameObject go = Kit.Prefab(name);
            Touchable t = go.AddComponent<Touchable>();
            t.isTapable = true;
            t.tapEvent = tapEvent;
            Kit.Box2D(go, w, h);
            return go;
        }
    }

    public static class Spelling
    {
        public const string Name = "spelling";

        /// <summary>
        /// Spelling reuses Make and differs only in its root test set id.
        /// </summary>
        public static void Build() => MathForKids.Make("polishOrtography");
    }

    public static class DoublePuzzle
    {
        public const string Name = "doublepuzzle";

        /// <summary>
        /// DoublePuzzle reuses Make and differs only in its root test set id.
        /// </summary>
        public static void Build() => MathForKids.Make("doublePuzzle");
    }
}
