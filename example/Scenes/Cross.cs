// The cross puzzles: the "diagram" box of 5×5 cells, the answerBox prefab with the
// answer font, and the digit pieces and balloons shared with the clock.
using UnityEngine;

namespace Scenes
{
    public static class Add
    {
        public const string Name = "add";

        public static void Build() => Cross.Make(AppShell.Build<SageAdd>());
    }

    public static class Multiplication
    {
        public const string Name = "multiplication";

        public static void Build() => Cross.Make(AppShell.Build<SageMathMultiplication>());
    }

    static class Cross
    {
        internal static void Make(Sage sage)
        {
            Kit.Obj("diagram", AppShell.Play, 0, 60).AddComponent<Box>().area = new Vector3(400, 400, 1);
            GameObject box = Kit.Prefab("answerBox");
            box.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("answerBox");
            Clock.Score(box.AddComponent<AnswerBox>(), 30);
            sage.sagePrefabs.answerBox = box;
            sage.sagePrefabs.answerFont = new Font("answerFont");
            sage.sagePrefabs.answerCharacterSize = 1;
            Clock.Pieces();
        }
    }
}
