// The scenes without an App: the level entrances and the Maze 3 level.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the scenes that have no App: the level entrances and the Maze 3 level.
/// </summary>
public class Maze3Tests
{
    [Fact]
    public void EntrancesLoadTheMazeWhoseEscapesPauseAndLeave()
    {
        var s = new Session("levelsEntrances");
        // Tapping level1 only plays a click and loads Maze3Main.
        Assert.Equal(new[] { "♪ click" }, s.Do("tap level1"));
        Assert.Equal("Maze3Main", Application.loadedLevelName);
        // The first escape in the maze pauses it by setting timeScale to 0; the second goes back
        // to the entrances and restores timeScale to 1.
        s.Do("key escape");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("scene: Maze3Main, game: GameInProgress, time stopped", s.Do("show"));
        s.Do("key escape");
        Assert.Equal("levelsEntrances", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        // Escape in the entrances scene loads the maze again.
        s.Do("key escape");
        Assert.Equal("Maze3Main", Application.loadedLevelName);
        s.Do("tap levels");
        Assert.Equal("levelsEntrances", Application.loadedLevelName);
    }

    [Fact]
    public void TheHeroIsPushedAlongCorridorsToTheWallsAndTheWhiteEnemyWanders()
    {
        var s = new Session("Maze3Main");
        Assert.Equal(3, Object.FindObjectsOfType<Maze3StandardEntrance>().Length);
        // The dots object holds one ambush, two dots and the white enemy.
        Assert.Equal(new[] { "ambush(Clone)", "dot(Clone)", "dot(Clone)", "enemyWhite(Clone)" },
            GameObject.Find("dots").GetComponentsInChildren<SpriteRenderer>().Select(r => r.name).OrderBy(n => n));
        Assert.Equal(new Vector3(270, 150), GameObject.Find("ambush(Clone)").transform.localPosition);
        Transform hero = Session.One<PushDriver>().transform, enemy = Session.One<AutopilotRandom>().transform;
        Vector3 seen = enemy.localPosition;

        // Swiping up pushes the hero until it stops at (30, 30).
        s.Do("swipe hero up");
        Assert.Equal(new Vector3(30, 30), hero.localPosition);
        var xs = new List<float>();
        // Six right swipes, each followed by one second, record the hero's x; after each one the
        // camera's x matches the hero's.
        for (int i = 0; i < 6; i++)
        {
            s.Do("swipe hero right", "wait 1");
            xs.Add(hero.localPosition.x);
            Assert.Equal(hero.position.x, Camera.main.transform.position.x);
        }
        // The first push is still under way after one second; x still grows at the fourth swipe,
        // and the last two readings match once the wall between 210 and 270 is reached.
        Assert.InRange(xs[0], 31, 89);
        Assert.True(xs[3] > xs[2]);
        Assert.Equal(xs[4], xs[5]);
        Assert.InRange(xs[5], 210, 270);
        Assert.Equal(30, hero.localPosition.y);
        // The white enemy has moved but stays inside the maze bounds, x from 30 to 270 and y from
        // 30 to 150.
        Assert.NotEqual(seen, enemy.localPosition);
        Assert.InRange(enemy.localPosition.x, 30, 270);
        Assert.InRange(enemy.localPosition.y, 30, 150);
    }
}
