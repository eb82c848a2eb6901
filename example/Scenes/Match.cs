// The match scene: the shell, "iconEmitter" with its icon prefab, "questionsBox" and "answersBox".
using UnityEngine;

namespace Scenes
{
    public static class Match
    {
        public const string Name = "match";

        public static void Build()
        {
            AppShell.Build<MatchSage>();
            // Icons have a 100×100×10 collider and are dragged rather than tapped. The emitter
            // puts twelve picture sprites into workArea.
            GameObject icon = Kit.Prefab("icon");
            icon.AddComponent<SpriteRenderer>();
            icon.AddComponent<MatchIcon>();
            icon.AddComponent<Touchable>().isTapable = false;
            icon.AddComponent<Collider>().size = new Vector3(100, 100, 10);
            Kit.Emitter("iconEmitter", AppShell.Play, icon, "workArea", Kit.Sprites("picture", 12));
            // Questions sit 150 units above centre, answers 150 below.
            Kit.Obj("questionsBox", AppShell.Play, 0, 150);
            Kit.Obj("answersBox", AppShell.Play, 0, -150);
        }
    }
}
