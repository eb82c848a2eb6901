// The word search scene: Sage.sageStuffGoName holds the board box and the answers area; the
// round sets it at y 300, so it sits in a holder 350 lower to keep the board in view. The blank piece in the
// answers area is the one Piece copies for labels and letters.
using UnityEngine;

namespace Scenes
{
    public static class WordSearch
    {
        public const string Name = "wordsearch";

        public static void Build()
        {
            AppShell.Build<SageWordSearch>();
            GameObject stuff = GameObject.Find(Sage.sageStuffGoName);
            stuff.transform.parent = Kit.Obj("board", AppShell.Play, 0, -350).transform;
            GameObject area = Kit.Obj(Answer.ansersAreaGoName, stuff, 0, 350);
            GameObject piece = Kit.Text("piece", area, 0, 0, "").gameObject;
            piece.AddComponent<Answer>();
            piece.AddComponent<Touchable>().isTapable = false;
            Kit.Box2D(piece, 70, 70);
        }
    }
}
