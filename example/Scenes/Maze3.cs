// The scenes without an App: the level entrances, and the Maze 3 level they lead to.
using UnityEngine;

namespace Scenes
{
    public static class LevelsEntrances
    {
        public const string Name = "levelsEntrances";

        public static void Build()
        {
            GameObject app = AppShell.CameraAndApp();
            app.AddComponent<Game>();
            app.AddComponent<LevelsEntrancesScene>();
            Touchable entrance = Kit.Button("level1", null, 0, 0, "startLevel", Kit.Clip("click"));
            entrance.tapEventV1 = Maze3Main.Name;
            entrance.gameObject.AddComponent<LevelEntrance>();
        }
    }

    public static class Maze3Main
    {
        public const string Name = "Maze3Main";

        // A serpentine of 5 × 3 corridors of 60: walls as centre x, y and size w, h.
        static readonly float[] Walls = { 150, 0, 300, 4, 150, 180, 300, 4, 0, 90, 4, 180, 300, 90, 4, 180, 120, 60, 240, 4, 180, 120, 240, 4 };
        // Entrance markers at cell centres, in the order Maze3.Awake finds them: ambush, white enemy, three kept, two dots.
        static readonly float[] Entrances = { 270, 150, 150, 150, 30, 90, 90, 90, 150, 90, 90, 30, 150, 30 };

        public static void Build()
        {
            GameObject app = AppShell.CameraAndApp();
            Maze3 maze3 = app.AddComponent<Maze3>();
            app.AddComponent<Level>();
            GameObject enemy = Thing(Kit.Prefab("enemyWhite"));
            enemy.AddComponent<AutopilotRandom>();
            maze3.skin = new Maze3Skin { ambush = Thing(Kit.Prefab("ambush")), enemyWhite = enemy, dot = Thing(Kit.Prefab("dot")) };

            GameObject maze = Kit.Obj("maze");
            for (int i = 0; i < Walls.Length; i += 4)
            {
                GameObject wall = Kit.Obj("wall", maze, Walls[i], Walls[i + 1]);
                wall.layer = 8;
                Kit.Box2D(wall, Walls[i + 2], Walls[i + 3]);
            }
            GameObject dots = Kit.Obj("dots", maze);
            for (int i = 0; i < Entrances.Length; i += 2) Kit.Obj("entrance", dots, Entrances[i], Entrances[i + 1]).AddComponent<Maze3StandardEntrance>();

            GameObject hero = Thing(Kit.Obj("hero", maze, 30, 30));
            hero.AddComponent<Touchable>();
            Kit.Box2D(hero, 1, 1);
            hero.AddComponent<PushDriver>();
            hero.AddComponent<CameraHeroDriver>();
            Kit.Button("levels", null, -200, 250, "showLevelsEntrances");
        }

        // A picture 40 units across, the size the drivers box-cast with.
        static GameObject Thing(GameObject go)
        {
            go.AddComponent<SpriteRenderer>().sprite = Kit.Sprite(go.name);
            go.transform.localScale = new Vector3(40, 40, 1);
            return go;
        }
    }
}
