// The memory game and the App's game flow that every game shares.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MemoryTests
{
    /// <summary>
    /// Groups the labels of the touchable covers by the name of the picture each one hides, so each
    /// list holds the covers of one picture.
    /// </summary>
    static Dictionary<string, List<string>> CoversByPicture() =>
        Player.Touchables().Where(kv => kv.Value.GetComponent<MemoryCover>() != null)
            .GroupBy(kv => kv.Value.GetComponent<MemoryCover>().coveredTile.pictureName)
            .ToDictionary(g => g.Key, g => g.Select(kv => kv.Key).ToList());

    static void FindAllPairs(Session s)
    {
        // Covers are tapped two at a time with 1.5 s for the pair to resolve; i + 1 < Count leaves
        // an odd last cover untapped.
        foreach (var pair in CoversByPicture().Values)
            for (int i = 0; i + 1 < pair.Count; i += 2) s.Do("tap " + pair[i], "tap " + pair[i + 1], "wait 1.5");
    }

    [Fact]
    public void TitleIsLocalisedAndPlayStartsLevelOneWithItsGrid()
    {
        var s = new Session("memory");
        var title = s.Do("show");
        Assert.Contains("screen: screenTitle", title);
        Assert.Contains("  best: best", title);

        s.Do("tap play", "wait 2");
        Assert.Equal(App.State.GameInProgress, App.app.state);
        Assert.Equal(0, App.app.sage.currentLevel);
        // Two seconds into level 0 the timer reads between 170 and 179.
        Assert.InRange(App.app.timer.value, 170, 179);
        var covers = Player.Touchables().Where(kv => kv.Value.GetComponent<MemoryCover>() != null).Select(kv => kv.Value.transform.position).ToList();
        // Level one has six covers laid out in 3 columns and 2 rows.
        Assert.Equal(6, covers.Count);
        Assert.Equal(3, covers.Select(p => p.x).Distinct().Count());
        Assert.Equal(2, covers.Select(p => p.y).Distinct().Count());
    }

    [Fact]
    public void PairsScoreMismatchesCloseAndACompletedRoundStartsTheNext()
    {
        var s = new Session("memory");
        s.Do("tap play");
        var pairs = CoversByPicture().Values.ToList();
        // A and b come from different pictures, so tapping them together is always a mismatch.
        string a = pairs[0][0], b = pairs[1][0];

        // Tapping a twice and then b costs nothing and leaves both covers in place; the later a, b
        // mismatch costs 4 points.
        s.Do("tap " + a, "tap " + a, "tap " + b, "wait 1.5");
        Assert.Equal(0, App.app.points.value);
        Assert.Contains(a, s.Touchables());
        Assert.Contains(b, s.Touchables());
        s.Do("tap " + a, "tap " + b, "wait 1.5");
        Assert.Equal(-4, App.app.points.value);
        // The pictures line shows no "=toy" entry after the mismatches.
        Assert.DoesNotContain("=toy", s.Do("show").Single(l => l.StartsWith("pictures: ")));

        float time = App.app.timer.value;
        s.Do("tap " + pairs[0][0], "tap " + pairs[0][1], "wait 1.5");
        // A match adds 20 points, from -4 to 16, adds more than 2 s to the timer and removes the
        // matched covers.
        Assert.Equal(16, App.app.points.value);
        Assert.True(App.app.timer.value > time + 2);
        Assert.DoesNotContain(pairs[0][0], s.Touchables());

        // Clearing every pair starts round 1, shown as "level 2", again with six covers; round 3
        // has eight.
        FindAllPairs(s);
        s.Do("wait 3");
        Assert.Equal(1, App.app.round.Int());
        Assert.Contains("  roundText: level 2", s.Do("show"));
        Assert.Equal(6, CoversByPicture().Values.Sum(p => p.Count));

        FindAllPairs(s); s.Do("wait 3");
        FindAllPairs(s); s.Do("wait 3");
        Assert.Equal(3, App.app.round.Int());
        Assert.Equal(8, CoversByPicture().Values.Sum(p => p.Count));

        // The full version's bigger grids give every toy a partner.
        s.Do("tap pause", "tap menu", "tap showShop");
        // Paying is faked only for the purchase; finally restores the unpaid state even when the
        // tap throws.
        Store.AppStore.SetPaidForTest(true);
        try { s.Do("tap buyFullVersion"); }
        finally { Store.AppStore.SetPaidForTest(false); }
        s.Do("tap menu", "tap play");
        // Level 21 of the full version has 32 covers, and every picture has an even number of
        // them.
        App.app.StartLevel(21);
        Assert.Equal(32, CoversByPicture().Values.Sum(p => p.Count));
        Assert.All(CoversByPicture().Values, p => Assert.Equal(0, p.Count % 2));
    }

    [Fact]
    public void TimeOverEndsTheGameAndTheTitleStartsANewOne()
    {
        var s = new Session("memory");
        s.Do("tap play");
        // 181 s is longer than the timer, which read between 170 and 179 two seconds into the
        // game.
        var printed = s.Do("wait 181");
        Assert.Equal(App.State.GameFailed, App.app.state);
        Assert.Contains("♪ gameOver", printed);

        // Going to the menu and playing again starts a new game at level 0 with 0 points.
        s.Do("tap goToMenu");
        Assert.Contains("screen: screenTitle", s.Do("show"));
        s.Do("tap play");
        Assert.Equal(App.State.GameInProgress, App.app.state);
        Assert.Equal(0, App.app.sage.currentLevel);
        Assert.Equal(0, App.app.points.value);
    }
}
