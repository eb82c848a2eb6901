// The riddler puzzle: swipes move the hero, push boxes into water; the exit and the timer reload it.
using System.Linq;
using UnityEngine;
using Xunit;

public class RiddlerTests
{
    static Vector3 Hero() => Session.One<RiddlerHero>().transform.localPosition;

    [Fact]
    public void SwipesMoveAndPushAndTheExitOrTheTimerReloadThePuzzle()
    {
        var s = new Session("riddler");
        Vector3 start = Hero();
        Assert.Equal(new[] { "♪ incorrectAnswer", "♪ incorrectAnswer" }, s.Do("swipe hero left", "swipe hero up"));
        Assert.Equal(start, Hero());

        Assert.Equal(new[] { "♪ click" }, s.Do("swipe hero right"));
        Assert.Equal(start + new Vector3(64, 0), Hero());
        Assert.Equal(new[] { "♪ boxToWater" }, s.Do("swipe hero right"));
        Assert.Single(Object.FindObjectsOfType<Unit>(), u => u.type == Unit.Type.Box);
        Assert.Single(Object.FindObjectsOfType<Unit>(), u => u.type == Unit.Type.Water);

        // The top box shares its cell with a partition on its right edge, so it can't be pushed that way.
        s.Do("swipe hero right", "swipe hero up", "swipe hero up");
        Assert.Equal(start + new Vector3(192, 128), Hero());
        Assert.Equal(new[] { "♪ incorrectAnswer" }, s.Do("swipe hero right"));
        Assert.Equal(start + new Vector3(192, 128), Hero());

        s.Do("swipe hero down", "swipe hero down", "swipe hero right");
        Assert.Equal(new[] { "♪ incorrectAnswer" }, s.Do("swipe hero right"));
        Assert.DoesNotContain("♪ gameOver", s.Do("swipe hero up"));
        Assert.Equal(start, Hero());
        Assert.Equal(2, Object.FindObjectsOfType<Unit>().Count(u => u.type == Unit.Type.Water));
        Assert.Equal(0, App.app.points.value);
        Assert.Equal(App.State.GameInProgress, App.app.state);

        s.Do("swipe hero right", "wait 61");
        Assert.Equal(start, Hero());
        Assert.InRange(App.app.timer.value, 55, 60);

        Assert.Contains("♪ gameOver", s.Do("swipe hero right", "swipe hero up", "swipe hero right"));
        Assert.Equal(App.State.GameFailed, App.app.state);
    }
}
