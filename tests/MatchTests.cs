// Match: drag each picture onto its silhouette.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the match scene. Pictures are dragged onto their own or other silhouettes, and the test
/// checks penalties, the snap home, scoring and the picture count as rounds go on.
/// </summary>
public class MatchTests
{
    /// <summary>
    /// Touchable objects that carry a MatchIcon.
    /// </summary>
    static List<MatchIcon> Pictures() => Player.Touchables().Select(kv => kv.Value.GetComponent<MatchIcon>()).Where(m => m != null).ToList();

    static void MatchAll(Session s)
    {
        // Drags each picture onto its own silhouette, then waits for the round to finish.
        foreach (MatchIcon m in Pictures()) s.Do("drag " + m.name + " " + m.answerIcon.name);
        s.Do("wait 3");
    }

    [Fact]
    public void PicturesDroppedOnTheirSilhouettesScoreAndCompleteTheRound()
    {
        var s = new Session("match");
        s.Do("tap play");
        var pics = Pictures();
        Assert.Equal(3, pics.Count);
        Assert.All(pics, m => Assert.True(m.answerIcon.isAnswer));
        MatchIcon a = pics[0], b = pics[1];
        Vector3 home = a.transform.position;

        // A wrong silhouette costs 5 points and sends the picture back home.
        Assert.Contains("♪ incorrectAnswer", s.Do("drag " + a.name + " " + b.answerIcon.name));
        Assert.Equal(-5, App.app.points.value);
        Assert.Equal(home, a.transform.position);
        // A drop on empty space costs nothing.
        s.Do("drag " + a.name + " " + home.x + " 0");
        Assert.Equal(-5, App.app.points.value);
        Assert.Equal(home, a.transform.position);

        s.Do("wait 5");
        float time = App.app.timer.value;
        Vector3 spot = a.answerIcon.transform.position;
        var printed = s.Do("drag " + a.name + " " + a.answerIcon.name, "wait 1");
        Assert.Contains("♪ correctMatch", printed);
        // The correct match raises the score from -5 to 15, which is 20 for the match.
        Assert.Equal(15, App.app.points.value);
        Assert.True(App.app.timer.value > time + 3);
        Assert.Equal(spot, a.transform.position);
        // A matched silhouette no longer appears in the shown pictures, and the picture is no
        // longer touchable.
        Assert.DoesNotContain(" " + a.answerIcon.name + "=", s.Do("show").Single(l => l.StartsWith("pictures:")));
        Assert.DoesNotContain(a.name, s.Touchables());

        MatchAll(s);
        Assert.Equal(1, App.app.round.Int());
        Assert.Equal(3, Pictures().Count);
        MatchAll(s);
        // The third round shows four pictures.
        Assert.Equal(4, Pictures().Count);
    }
}
