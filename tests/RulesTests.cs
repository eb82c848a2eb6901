// Rules of the project's own shared classes that every game rests on.
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class RulesTests
{
    [Fact]
    public void RandomListDrawsEveryItemOnceBeforeAnyRepeatsAndRandomButSkipsTheOne()
    {
        var list = new RandomList<int>();
        list.AddFromList(new List<int> { 1, 2, 3, 4 });
        // The first four draws return each item once, and drawing removes nothing, so Count stays
        // 4.
        Assert.Equal(new[] { 1, 2, 3, 4 }, Enumerable.Range(0, 4).Select(_ => list.Random()).OrderBy(i => i));
        Assert.Equal(4, list.Count());
        Assert.Contains(list.Random(), new[] { 1, 2, 3, 4 });
        // RandomBut(2) never returns 2 in 20 tries.
        for (int i = 0; i < 20; i++) Assert.NotEqual(2, list.RandomBut(2));
    }

    [Fact]
    public void APendingAmountDrainsWhateverIsAddedToIt()
    {
        var s = new Session("memory");
        s.Do("tap play");
        Counter points = App.app.points;
        // Pending amounts add up, 20 and -2 giving 18 after two seconds; adding 0 leaves a pending
        // 10 in place, giving 28.
        points.SetValueToAdd(20);
        points.SetValueToAdd(-2);
        s.Do("wait 2");
        Assert.Equal(18, points.value);
        points.SetValueToAdd(10);
        points.SetValueToAdd(0);
        s.Do("wait 2");
        Assert.Equal(28, points.value);
    }

    [Fact]
    public void ASwipeIsNotATapButReachesTheReceiver()
    {
        var s = new Session("memory");
        // A swipe on play doesn't start the game, but a swipe on a cover reaches it, plays "♪
        // correctAnswer" and removes the cover.
        s.Do("swipe play left");
        Assert.Equal(App.State.GameWaitToStart, App.app.state);
        s.Do("tap play");
        string cover = s.Touchables().First(n => n.StartsWith("cover"));
        var printed = s.Do("swipe " + cover + " left");
        Assert.Contains("♪ correctAnswer", printed);
        Assert.DoesNotContain(cover, s.Touchables());
    }
}
