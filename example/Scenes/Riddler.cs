// The riddler scene: the shell, its timer with "timeOver", and one puzzle of units
// on the 64-unit grid under "puzzle", laid out by Map.
using UnityEngine;

namespace Scenes
{
    public static class Riddler
    {
        public const string Name = "riddler";

        // Rows from the top; a cell each: H hero, the letters of Kinds, '.' empty. '|' is a partition on the
        // edge between the cells either side of it and takes no cell.
        static readonly string[] Map = { "..X.B|", "S.W.E", "HB.W.|." };
        const string Kinds = "EBWS|X"; // in the order of Unit.Type

        public static void Build()
        {
            RiddlerSage sage = AppShell.Build<RiddlerSage>();
            sage.skin = new RiddlerSkin { sounds = new RiddlerSkinSounds { boxToWater = Kit.Clip("boxToWater") } };
            Counter timer = GameObject.Find("timer").GetComponent<Counter>();
            timer.actionOnElapsed = "timeOver";
            timer.value = timer.initialValue = 60;
            timer.maxValue = 90;

            GameObject puzzle = Kit.Obj("puzzle", AppShell.Play, -224, -32);
            for (int row = 0; row < Map.Length; row++)
            {
                int x = 0;
                float y = RiddlerSage.halfStep + RiddlerSage.step * (Map.Length - 1 - row);
                foreach (char c in Map[row])
                {
                    if (c == '|') Put<Partition>(puzzle, "partition", RiddlerSage.step * x, y, Unit.Type.Partition).dir = Go.HorizontalVertical.Vertical;
                    else if (c == 'H')
                    {
                        GameObject hero = Put<RiddlerHero>(puzzle, "hero", RiddlerSage.halfStep + RiddlerSage.step * x, y, default).gameObject;
                        hero.AddComponent<Touchable>();
                        Kit.Box2D(hero, 60, 60);
                    }
                    else if (c != '.')
                    {
                        Unit u = Put<Unit>(puzzle, "", RiddlerSage.halfStep + RiddlerSage.step * x, y, (Unit.Type)Kinds.IndexOf(c));
                        if (u.type == Unit.Type.Exit || u.type == Unit.Type.ExtraTime)
                        {
                            Bonus b = u.gameObject.AddComponent<Bonus>();
                            b.points = u.type == Unit.Type.Exit ? 10 : 0;
                            b.energy = u.type == Unit.Type.ExtraTime ? 10 : 0;
                            Kit.Box2D(u.gameObject, 60, 60, true);
                        }
                    }
                    if (c != '|') x++;
                }
            }
            // What the editor's OnValidate did to each unit when the scene was saved.
            foreach (Unit u in Object.FindObjectsOfType<Unit>()) u.Validate();
        }

        static T Put<T>(GameObject parent, string name, float x, float y, Unit.Type type) where T : Unit
        {
            if (name == "") name = type.ToString().ToLower();
            GameObject go = Kit.Obj(name, parent, x, y);
            go.AddComponent<SpriteRenderer>().sprite = Kit.Sprite(name);
            T u = go.AddComponent<T>();
            u.type = type;
            return u;
        }
    }
}
