// The hungry ball game: swipes, walls, food, the end point, bombs and extra time.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the hungry ball scene. Swipes and drags steer the ball into food, the end point, bombs
/// and extra time. Points, the food emitter stopping and the timer budget are checked after each.
/// </summary>
public class HungryBallTests
{
    static HungryBallSage Sage => (HungryBallSage)App.app.sage;

    static List<string> Items(string kind) => Object.FindObjectsOfType<Bonus>().Select(b => b.name).Where(n => n.StartsWith(kind)).ToList();

    /// <summary>
    /// True when every bonus is more than 40 away from the line from the hero to the target, as
    /// Go.DistancePointLine measures it.
    /// </summary>
    static bool Clear(Vector3 to) => Object.FindObjectsOfType<Bonus>().All(b => Go.DistancePointLine(b.transform.localPosition, Sage.hero.transform.localPosition, to) > 40);

    // The time left plus the time played: only bonuses change it.
    static float Budget() => App.app.timer.value + Time.time;

    // Swipes the ball at items of the kind until the check holds.
    static void Chase(Session s, string kind, System.Func<bool> done)
    {
        // Each try drags the hero at the first item of the kind, or waits when there is none, then
        // waits a second. The check must hold within 20 tries.
        for (int i = 0; i < 20 && !done(); i++) s.Do(Items(kind).Select(n => "drag hero " + n).FirstOrDefault() ?? "wait 1", "wait 1");
        Assert.True(done());
    }

    [Fact]
    public void TheBallEatsFoodReachesTheEndPointAndMeetsBombsAndExtraTimeOnTheNextLevel()
    {
        var s = new Session("hungryball");
        Assert.DoesNotContain("♪ stickIn", s.Do("tap play", "wait 3"));
        Assert.Equal(4, Object.FindObjectsOfType<Wall>().Length);
        Assert.Equal(-377, Sage.hero.transform.localPosition.y, 1);
        Assert.NotEmpty(Items("food"));
        Assert.Empty(Items("bomb"));

        // Chooses the side whose path to the wall at x ±280 passes no bonus, so the first swipe
        // eats nothing.
        string dir = new[] { "left", "right" }.First(d => Clear(new Vector3(d == "left" ? -280 : 280, -377)));
        Assert.Contains("♪ stickIn", s.Do("swipe hero " + dir, "wait 1.5"));
        Assert.Equal(280, Mathf.Abs(Sage.hero.transform.localPosition.x), 1);
        // The ball sticks to the wall and stops.
        Assert.Equal(Vector3.zero, Sage.hero.rigidbody.velocity);

        Emitter food = Sage.sageEmitters.food, bomb = Sage.sageEmitters.bomb, extra = Sage.sageEmitters.extraTime;
        Chase(s, "food", () => food.counts.roundBacked > 0);
        s.Do("wait 1");
        // Each food eaten is worth 10 points.
        Assert.Equal(10 * food.counts.roundBacked, App.app.points.value);
        Assert.Empty(Items("endPoint"));
        Chase(s, "food", () => Items("endPoint").Count > 0);
        Assert.True(food.stopped);
        Assert.InRange(App.app.points.value, 40, 80);

        Chase(s, "endPoint", () => App.app.round.Int() == 1);
        s.Do("wait 3");
        Assert.Equal(1, Sage.currentLevel);
        Assert.Single(Items("bomb"));
        Assert.Empty(Items("extraTime"));
        float budget = Budget();
        Chase(s, "bomb", () => bomb.counts.roundBacked > 0);
        Chase(s, "extraTime", () => extra.counts.roundBacked > 0);
        Assert.True(extra.stopped);
        // Extra time adds 15 s and each bomb eaten takes 20 s. For example, one bomb makes the
        // budget change by 15 - 20 = -5, within 1.5 s.
        Assert.InRange(Budget() - budget - 15 + 20 * bomb.counts.roundBacked, -1.5f, 1.5f);
    }
}
