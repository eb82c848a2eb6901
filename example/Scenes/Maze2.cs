// The maze 2 scene: the shell, mazeSkin, maze2skin, "workArea" with the maze parents and
// the lives row, the words, "screenLevelInfo", and under "root" the hero, enemy, words and dots Starters.
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Scenes
{
    public static class Maze2
    {
        public const string Name = "maze2";

        public static void Build()
        {
            Maze2Sage sage = AppShell.Build<Maze2Sage>();
            GameObject wall = Kit.Prefab("wall");
            wall.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("wall");
            sage.mazeSkin = new MazeSkin { wallGo = wall, mazeParams = new MazeSkinMazeParams() };
            sage.infoScreenSpriteGap = 80;
            GameObject fx = Kit.Prefab("fx");
            fx.AddComponent<SpriteRenderer>();
            Kit.Emitter("emitterGeneral", AppShell.Play, fx, "actors", Kit.Sprites("fx", 3));

            // workArea and actors are looked up, not made, so AppShell.Build must already have
            // created them; actors then moves under workArea beside the three maze parents, the
            // cage and the lives row.
            GameObject work = GameObject.Find("workArea");
            GameObject.Find("actors").transform.parent = work.transform;
            foreach (string n in new[] { "walls", "mazeTurners", "mazeGo" }) Kit.Obj(n, work);
            Kit.Obj("infoCage", work, -520, -200);
            GameObject lives = Kit.Obj("infoHeroes", work, 0, -330);

            // A 48-unit solid hero; Bonus.Meet skips any object with Maze2Hero, so this hero's
            // meetings are handled by Maze2Hero itself.
            GameObject hero = Maze1.Actor("hero", false, 48);
            hero.AddComponent<Maze2Hero>();
            hero.AddComponent<FxGhost>();
            hero.AddComponent<MazeDriverB>().oneCellSpeed = Maze1.OneCellPerDrag;
            hero.AddComponent<Touchable>();
            hero.AddComponent<ColliderData>();

            // The turner is a child of turnerPoint, which is set one unit along z; it gets a 100
            // by 100 trigger box, and hScale and vScale swap 1.2 and 0.72 between the axes.
            GameObject turnerPoint = Kit.Prefab("turnerPoint");
            turnerPoint.transform.localPosition = new Vector3(0, 0, 1);
            Turner turner = Kit.Obj("turner", turnerPoint).AddComponent<Turner>();
            turner.gameObject.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("turner");
            Kit.Box2D(turner.gameObject, 100, 100, true);
            turner.hScale = new Vector3(1.2f, 0.72f, 1);
            turner.vScale = new Vector3(0.72f, 1.2f, 1);
            turner.turnerSound = Kit.Clip("turner");

            // The superbonus is a Bonus worth nothing itself and with toCollect 0, so it never
            // holds the round open; its flying points text is set as createOnCollectPb.
            GameObject superbonus = Maze1.Bonus("superbonus", 0, 0, 0);
            TextMeshPro pointsText = Kit.Prefab("superbonusPoints").AddComponent<TextMeshPro>();
            Tweeny fly = pointsText.gameObject.AddComponent<Tweeny>();
            fly.time = 0.5f;
            fly.lifeTime = 1;
            superbonus.GetComponent<Bonus>().createOnCollectPb = pointsText.gameObject;

            // Enemies are Bonuses too, with the flags giving white neither, green faster, yellow
            // smarter and red both.
            sage.maze2skin = new Maze2Skin
            {
                hero = hero, turnerPoint = turnerPoint, superbonus = superbonus, superbonusSprites = Kit.Sprites("superbonus", 3),
                enemyWhite = Enemy("enemyWhite", Maze2Enemy1.Kind.white, false, false),
                enemyGreen = Enemy("enemyGreen", Maze2Enemy1.Kind.green, true, false),
                enemyYellow = Enemy("enemyYellow", Maze2Enemy1.Kind.yellow, false, true),
                enemyRed = Enemy("enemyRed", Maze2Enemy1.Kind.red, true, true)
            };

            GameObject info = Kit.Obj("screenLevelInfo", AppShell.Root, 10000, 0);
            Kit.Obj("prelevelEnemies", info, 0, 100);
            Kit.Obj("prelevelSuperbonusGo", info, 0, -50).AddComponent<SpriteRenderer>();
            Kit.Obj("prelevelSuperbonusPointsGo", info, 0, -120).AddComponent<TextMeshPro>();

            Kit.Obj("heroStarter", AppShell.Root).AddComponent<Maze2HeroStarter>().parentGo = lives;
            // prelevelParentName must match the object made as prelevelEnemies under
            // screenLevelInfo.
            Kit.Obj("enemyStarter", AppShell.Root).AddComponent<Maze2EnemyStarter>().prelevelParentName = "prelevelEnemies";

            AchievementWordsStarter words = Kit.Obj("wordsStarter", AppShell.Root).AddComponent<AchievementWordsStarter>();
            words.OnCompleted = Kit.Clip("wordCompleted");
            words.prelevelTextMesh = Kit.Obj("prelevelLetters", info, 0, -200).AddComponent<TextMeshPro>();
            words.randomLettersCount = 10;
            TextMeshPro letter = Kit.Prefab("letter").AddComponent<TextMeshPro>();
            letter.gameObject.AddComponent<Letter>();
            letter.gameObject.AddComponent<Tweeny>();
            Kit.Box2D(letter.gameObject, 6, 6, true);
            words.letterPrefab = letter.gameObject;
            words.words = new List<AchievementWord>();
            // colors is indexed by words.words.Count, which grows 0, 1, 2 as each word is added,
            // so life gets red at y 200, ghost green at 150 and cage blue at 100; colors needs as
            // many entries as there are words.
            string[] colors = { "red", "green", "blue" };
            foreach (string w in new[] { "life", "ghost", "cage" })
            {
                TextMeshPro t = Kit.Obj("word_" + w, AppShell.Play, -540, 200 - 50 * words.words.Count).AddComponent<TextMeshPro>();
                t.fontSharedMaterial = Kit.Material(colors[words.words.Count]);
                // color keeps the material's name, not a Color.
                words.words.Add(new AchievementWord { word = w, color = t.fontSharedMaterial.name, uncovered = "", showingTime = 5, infolevelTextMesh = t });
            }

            // Dots are 20-unit bonuses of 10 points with toCollect 1, so each one left keeps the
            // round open; the starter's count is 0.
            Maze1.Starter("dotStarter", Maze1.Bonus("dot", 10, 0, 1, 20), 0, GridStarter.InitCellWay.random);
        }

        /// <summary>
        /// Each enemy starts as a zero-valued Bonus, so it adds nothing and holds no round open,
        /// then gets sprites for right, up and down and the caught clip in place of the one named
        /// after it.
        /// </summary>
        static GameObject Enemy(string name, Maze2Enemy1.Kind kind, bool faster, bool smarter)
        {
            GameObject go = Maze1.Bonus(name, 0, 0, 0);
            Maze2Enemy1 e = go.AddComponent<Maze2Enemy1>();
            e.kind = kind;
            e.faster = faster;
            e.smarter = smarter;
            e.sprites = new Maze2EnemySprites { spriteRight = Kit.Sprite(name + "Right"), spriteUp = Kit.Sprite(name + "Up"), spriteDown = Kit.Sprite(name + "Down") };
            go.GetComponent<Bonus>().collectedSound = Kit.Clip("caught");
            return go;
        }
    }
}
