// The maze 1 scene: the shell, mazeSkin, "walls" beside "actors", the general emitter and,
// under "root", GridStarters for the hero and the bonuses.
using UnityEngine;

namespace Scenes
{
    /// <summary>
    /// Build makes the scene's objects; Actor, Bonus and Starter are public because Maze2 builds
    /// its hero, bonuses, enemies and dot starter with them, so changing their defaults changes
    /// both scenes.
    /// </summary>
    public static class Maze1
    {
        public const string Name = "maze1";
        // Seconds per unit that take the hero about one 60-unit corridor in the 7 frames a typed drag lasts.
        public const float OneCellPerDrag = 0.0039f;

        public static void Build()
        {
            Maze1Sage sage = AppShell.Build<Maze1Sage>();
            GameObject wall = Kit.Prefab("wall");
            wall.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("wall");
            sage.mazeSkin = new MazeSkin { wallGo = wall, mazeParams = new MazeSkinMazeParams() };
            Kit.Obj("walls", AppShell.Play);
            GameObject fx = Kit.Prefab("fx");
            fx.AddComponent<SpriteRenderer>();
            Kit.Emitter("emitterGeneral", AppShell.Play, fx, "actors", Kit.Sprites("fx", 3));

            // The hero's box is solid (trigger false) while every Bonus box is a trigger, so a
            // meeting reaches Bonus.OnTriggerEnter2D.
            GameObject hero = Actor("hero", false);
            hero.AddComponent<MazeDriverB>().oneCellSpeed = OneCellPerDrag;
            hero.AddComponent<Maze1Hero>();
            // Bonus.Meet takes anything carrying a Touchable as the hero; without it no bonus is
            // ever collected.
            hero.AddComponent<Touchable>();
            Starter("heroStarter", hero, 1, GridStarter.InitCellWay.nearest);
            // Only the end point has toCollect 1, so BonusesCount keeps the round open until it is
            // taken; extra time gives 10 points and 10 energy, and each of the two bombs costs 20
            // points.
            Starter("endPointStarter", Bonus("endPoint", 100, 0, 1), 1, GridStarter.InitCellWay.farest);
            Starter("extraTimeStarter", Bonus("extraTime", 10, 10, 0), 1, GridStarter.InitCellWay.random);
            Starter("bombStarter", Bonus("bomb", -20, 0, 0), 2, GridStarter.InitCellWay.random);
        }

        public static GameObject Actor(string name, bool trigger, float size = 40)
        {
            GameObject go = Kit.Prefab(name);
            go.AddComponent<SpriteRenderer>().sprite = Kit.Sprite(name);
            Kit.Box2D(go, size, size, trigger);
            return go;
        }

        public static GameObject Bonus(string name, float points, float energy, int toCollect, float size = 40)
        {
            Bonus b = Actor(name, true, size).AddComponent<Bonus>();
            b.points = points;
            b.energy = energy;
            b.toCollect = toCollect;
            b.collectedSound = Kit.Clip(name);
            return b.gameObject;
        }

        /// <summary>
        /// The starter object goes under AppShell.Root, not Play, and holds the prefab, the count
        /// and the way its cell is chosen.
        /// </summary>
        public static GridStarter Starter(string name, GameObject prefab, int count, GridStarter.InitCellWay way)
        {
            GridStarter s = Kit.Obj(name, AppShell.Root).AddComponent<GridStarter>();
            s.prefab = prefab;
            s.count = count;
            s.initCellWay = way;
            return s;
        }
    }
}
