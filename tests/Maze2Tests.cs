// Maze 2: levels, lives, enemies, turners and the superbonus; letter words.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the Maze 2 scene through a Session and checks scoring, lives, enemy release, turner
/// switching, level changes and the achievement words.
/// </summary>
public class Maze2Tests
{
    /// <summary>
    /// Session.One uses Single, so this throws unless the scene holds exactly one Maze2Sage.
    /// </summary>
    static Maze2Sage Sage => Session.One<Maze2Sage>();
    static MazeCell CellOf(Component c) => Sage.grid.localPosToMazeCell(c.transform.localPosition);
    /// <summary>
    /// The number of lives is read as the number of Maze2Hero components under the "infoHeroes"
    /// object.
    /// </summary>
    static int Lives() => GameObject.Find("infoHeroes").GetComponentsInChildren<Maze2Hero>().Length;
    /// <summary>
    /// Enemies still in the cage are left out, so the walk only avoids or chases enemies that are
    /// free in the maze.
    /// </summary>
    static List<Maze2Enemy1> Enemies() => UnityEngine.Object.FindObjectsOfType<Maze2Enemy1>().Where(e => !e.inCage).ToList();

    // The open ways and those a turner closes: the hero switches a turner on entering its block.
    static IEnumerable<MazeCell> Through(MazeCell c) => Maze1Tests.Ways(c).Concat(new[] {
        c.isTurnerUp ? c.up : null, c.isTurnerDown ? c.down : null, c.isTurnerLeft ? c.left : null, c.isTurnerRight ? c.right : null }.Where(n => n != null));
    /// <summary>
    /// A cell is in a block when it is one of the four cells of any turner on the grid.
    /// </summary>
    static bool InBlock(MazeCell c) => Sage.grid.turners.Any(t => new[] { t.cell0, t.cell1, t.cell2, t.cell3 }.Contains(c));

    /// <summary>Drags the hero cell by cell toward the nearest goal until done, when avoid keeping two cells off the enemies.</summary>
    static void Walk(Session s, Func<MazeCell, bool> goal, Func<bool> done, bool avoid)
    {
        // The walk is capped at 500 steps, and Walk returns quietly if done never turns true, so
        // the asserts after each walk are what catch a walk that failed.
        for (int i = 0; i < 500 && !done(); i++)
        {
            // Danger maps each cell near an enemy to its distance in steps from that enemy; it
            // stays empty when avoid is false.
            var danger = new Dictionary<MazeCell, int>();
            var queue = new Queue<MazeCell>();
            foreach (Maze2Enemy1 e in avoid ? Enemies() : new List<Maze2Enemy1>())
                foreach (MazeCell c in new[] { e.currentCell ?? CellOf(e), CellOf(e) })
                    if (danger.TryAdd(c, 0)) queue.Enqueue(c);
            while (queue.Count > 0)
            {
                MazeCell c = queue.Dequeue();
                // A cell is only expanded while its distance is below 2, so marking stops two
                // steps out through open ways: enemy cell 0, its neighbours 1, their neighbours 2,
                // and nothing beyond.
                if (danger[c] < 2) foreach (MazeCell n in Maze1Tests.Ways(c)) if (danger.TryAdd(n, danger[c] + 1)) queue.Enqueue(n);
            }
            GameObject hero = Sage.currentHero.gameObject;
            // Step gets the hero's cell, the goal test, the danger cells and Through as the
            // neighbour rule, so cells behind a turner count as reachable.
            MazeCell at = CellOf(Sage.currentHero), next = Maze1Tests.Step(at, goal, danger.Keys, Through);
            // With no step found and the hero itself inside the danger zone, it flees to the open
            // neighbour that is farthest from the enemies; cells outside the zone rank as 9, so
            // Last picks a safe cell when there is one.
            if (next == null && danger.ContainsKey(at)) next = Maze1Tests.Ways(at).OrderBy(n => danger.GetValueOrDefault(n, 9)).Last();
            // If next is the hero's own cell, the drag re-centres the hero from its current
            // position onto the cell; otherwise it is one cell's offset, and zero when there is no
            // step.
            Vector3 d = next == null ? Vector3.zero : next == at ? at.cellPos() - hero.transform.localPosition : next.cellPos() - at.cellPos();
            // When the chosen cell is reachable only through a closed turner side, the hero is
            // moved to an open neighbour instead; OrderBy(InBlock) puts cells outside any turner
            // block first.
            if (next != null && next != at && !Maze1Tests.Ways(at).Contains(next))
                d = Maze1Tests.Ways(at).OrderBy(InBlock).First().cellPos() - at.cellPos();
            // A vector shorter than one unit means there is no move to make, so the test waits 0.3
            // s to let the enemies and animations advance.
            if (d.magnitude < 1) s.Do("wait 0.3");
            else Maze1Tests.Drag(s, hero, d);
        }
    }

    [Fact]
    public void DotsScoreEnemiesCostLivesTurnersSwitchAndTheLevelsFollowUntilNoLifeIsLeft()
    {
        // Seed 5 fixes the random draws, so the level, enemy releases and walk are the same on
        // every run.
        var s = new Session("maze2", seed: 5);
        var splash = s.Do("tap play", "show");
        Assert.Contains("screen: screenLevelInfo", splash);
        Assert.Contains("  prelevelSuperbonusPointsGo: 300", splash);
        Assert.Contains(splash, l => l.Contains("enemyWhite=enemyWhite enemyGreen=enemyGreen"));
        Assert.Contains("screen: screenPlay", s.Do("wait 2", "show"));
        Assert.Equal(8, Sage.grid.Cols);
        // Both enemies start out waiting; after 5 s one has been released, and between 5 and 10 s
        // the superbonus appears worth the 300 points the splash announced.
        Assert.Equal(2, Maze2Enemy1.WaitingEnemiesCount());
        s.Do("wait 5");
        Assert.Equal(1, Maze2Enemy1.WaitingEnemiesCount());
        Assert.Null(GameObject.Find("superbonus"));
        s.Do("wait 5");
        Assert.Equal(300, GameObject.Find("superbonus").GetComponent<Bonus>().points);

        // Each turner's starting orientation is recorded so the test can tell afterwards which
        // turners were switched.
        var turners = UnityEngine.Object.FindObjectsOfType<Turner>().ToDictionary(t => t, t => t.turnerData.isHorizontal);
        // From marks where the walk's output starts in Printed, so only sounds made during the
        // walk are counted.
        int from = s.Printed.Count, lives = Lives(), dots = Bonus.BonusesCount();
        // Goals are cells holding a bonus with something left to collect, or the superbonus; the
        // walk avoids enemies and ends when no bonus is left.
        Walk(s, c => UnityEngine.Object.FindObjectsOfType<Bonus>().Any(b => (b.toCollect > 0 || b.name == "superbonus") && CellOf(b) == c),
            () => Bonus.BonusesCount() == 0, true);
        var printed = s.Printed.Skip(from).ToList();
        Assert.Contains("♪ superbonus", printed);
        Assert.Contains("♪ turner", printed);
        // A turner whose data changed orientation must be turned 90 degrees (mod 180), and an
        // unchanged one 0 or 180; for example, one switched once has isHorizontal != start true,
        // so its z must be 90 or 270.
        foreach (var t in turners) Assert.Equal(t.Key.turnerData.isHorizontal != t.Value, t.Key.transform.rotation.eulerAngles.z % 180 == 90);
        // Each "♪ caught" sound during the walk costs exactly one life.
        Assert.Equal(lives - printed.Count(l => l == "♪ caught"), Lives());

        Assert.Contains("  prelevelSuperbonusPointsGo: 600", s.Do("wait 2.5", "show"));
        // The score is 10 per dot counted before the walk plus 300 per superbonus sound; for
        // example, 40 dots and one superbonus give 700.
        Assert.Equal(10 * dots + 300 * printed.Count(l => l == "♪ superbonus"), App.app.points.value);
        s.Do("wait 2");
        // Round 1 is the second level, and it has three free enemies.
        Assert.Equal(1, App.app.round.Int());
        Assert.Equal(3, Enemies().Count);
        lives = Lives();
        Maze2Hero hero = Sage.currentHero;
        // Without avoidance the hero is walked into an enemy until the current hero object is
        // replaced, which marks one catch.
        Walk(s, c => Enemies().Any(e => CellOf(e) == c), () => Sage.currentHero != hero, false);
        Assert.Equal(lives - 1, Lives());
        // The replacement hero starts on the grid's MiddleDownCell.
        Assert.Equal(Sage.grid.MiddleDownCell().cellPos(), Sage.currentHero.transform.localPosition);
        // The hero keeps walking into enemies until the game is failed, and by then no life is
        // left.
        Walk(s, c => Enemies().Any(e => CellOf(e) == c), () => App.app.state == App.State.GameFailed, false);
        Assert.Equal(0, Lives());
    }

    [Fact]
    public void ATakenLetterFliesToTheActiveWordAndACompletedWordActs()
    {
        // Seed 4 fixes the letters and words drawn.
        var s = new Session("maze2", seed: 4);
        s.Do("tap play", "wait 2");
        var starter = Session.One<AchievementWordsStarter>();
        // Each word is mapped to the effect it must cause: "life" raises the lives to 5, "ghost"
        // enables the hero's ghost effect, and "cage" leaves no enemy free.
        var effects = new Dictionary<string, Func<bool>> {
            ["life"] = () => Lives() == 5, ["ghost"] = () => Sage.currentHero.fxGhost.enabled, ["cage"] = () => Enemies().Count == 0 };
        Assert.Equal(4, Lives());
        foreach (AchievementWord word in starter.words)
        {
            // All the word's letters but one are taken already; the hero takes the last one while the word is active.
            Letter last = UnityEngine.Object.FindObjectsOfType<Letter>().First(l => word.word.Contains(l.letter));
            // Replace removes every occurrence of the chosen letter, so the word only needs that
            // one letter to be complete.
            word.uncovered = word.word.Replace(last.letter, "");
            int completed = s.Printed.Count(l => l == "♪ wordCompleted");
            // A cell is a goal only while the letter object still exists (Unity's bool check on
            // last) and this word is the one pulsing, so the letter is taken while its word is
            // active.
            Walk(s, c => last && starter.words[starter.pulseNo] == word && CellOf(last) == c,
                () => s.Printed.Count(l => l == "♪ wordCompleted") > completed, true);
            // Completing the word clears uncovered; one second later the word's effect must hold.
            Assert.Equal("", word.uncovered);
            s.Do("wait 1");
            Assert.True(effects[word.word]());
        }
        // By the end of the loop the ghost effect has worn off again.
        Assert.False(Sage.currentHero.fxGhost.enabled);

        // Any letter of a small pool can be drawn, the last one too, and no more than the pool holds.
        starter.words = new List<AchievementWord> { new AchievementWord { word = "ab" } };
        // Three letters are asked for from a pool of two, yet every draw holds just "a" and "b"
        // once each, and "ba" shows the order varies.
        starter.randomLettersCount = 3;
        var drawn = Enumerable.Range(0, 20).Select(_ => { starter.SetRandomLetters(); return starter.randomLetters; }).ToList();
        Assert.All(drawn, d => Assert.Equal("ab", string.Concat(d.OrderBy(c => c))));
        Assert.Contains("ba", drawn);
    }
}
