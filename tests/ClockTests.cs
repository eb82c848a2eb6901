// Reading the clock: digits dragged onto the HH:MM boxes through the global Answer piece.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the clock scene. Waiting, Label and Fill find the empty answer boxes, name them as the
/// player types them and drag each one's correct digit in; the cross tests reuse these helpers.
/// </summary>
public class ClockTests
{
    public static List<AnswerBox> Waiting() => Object.FindObjectsOfType<AnswerBox>().Where(b => b.isWaitingForAnswer()).ToList();

    /// <summary>The box's name as the player types it: name#k for the k-th from the left where names repeat.</summary>
    public static string Label(AnswerBox b)
    {
        // The boxes sharing the name are ordered left to right. For example, two answerBox1 boxes
        // at x 10 and x 30 give answerBox1#1 and answerBox1#2.
        var same = Object.FindObjectsOfType<AnswerBox>().Where(o => o.name == b.name).OrderBy(o => o.transform.position.x).ToList();
        return same.Count > 1 ? b.name + "#" + (same.IndexOf(b) + 1) : b.name;
    }

    /// <summary>
    /// All drags go into one Do call, so the printed lines of the whole round come back together.
    /// </summary>
    public static List<string> Fill(Session s) => s.Do(Waiting().Select(b => "drag " + b.correctValue + " " + Label(b)).ToArray());

    [Fact]
    public void DigitsOnTheBoxesReadTheClockAndEnoughPointsRaiseTheLevel()
    {
        var s = new Session("clock");
        s.Do("tap play", "wait 2.5");
        // The clock shows whole hours only, and the counter holds seconds.
        int time = GameObject.Find("timeCounter").GetComponent<Counter>().Int(), h = time / 3600;
        Assert.Equal(h * 3600, time);
        Assert.InRange(h, 0, 11);
        Assert.Contains("  dial: hour hand at " + h + ", minute hand at 0", s.Do("show"));
        // A two-digit hour needs one more box than a one-digit hour.
        int boxes = h < 10 ? 3 : 4;
        Assert.Equal(boxes, Waiting().Count);

        // A wrong digit sounds once and costs 10 points. Dropping a digit on empty space at (2000,
        // 0) sounds nothing and costs nothing.
        var printed = s.Do("drag " + (h + 1) % 10 + " answerBox1", "drag 5 2000 0", "wait 1");
        Assert.Single(printed, "♪ incorrectAnswer");
        Assert.Equal(-10, App.app.points.value);
        Assert.Equal(boxes, Waiting().Count);
        // Only digits that sit in a box carry a SageGo.
        Assert.DoesNotContain(Object.FindObjectsOfType<Answer>(), a => a.GetComponent<SageGo>() != null);

        Assert.Contains("♪ roundComplete", Fill(s));
        Assert.Empty(Waiting());
        var placed = Object.FindObjectsOfType<Answer>().Where(a => a.GetComponent<SageGo>() != null).ToList();
        Assert.Equal(boxes, placed.Count);
        Assert.All(placed, a => Assert.Equal(Color.green, a.GetComponent<TextMesh>().color));
        s.Do("wait 3");
        // More than 200 points for the round raises the level.
        Assert.True(App.app.points.value > 200);
        Assert.Equal(1, App.app.round.Int());
        Assert.Contains("  roundText: level 2", s.Do("show"));
    }

    [Fact]
    public void ASlowRoundRepeatsTheLevelAndANewGameAfterTimeOverStartsAgain()
    {
        var s = new Session("clock");
        s.Do("tap play", "wait 120");
        Fill(s);
        s.Do("wait 3");
        // Waiting 120 s before answering keeps the round at or below 200 points, so the level
        // stays at 0.
        Assert.True(App.app.points.value <= 200);
        Assert.Equal(0, App.app.round.Int());
        Assert.InRange(App.app.timer.value, 140, 150);

        // Rounds are filled until GameObject.Find no longer returns answerBox0; then a long wait
        // lets the time run out.
        while (GameObject.Find("answerBox0")) { Fill(s); s.Do("wait 3"); }
        s.Do("wait 185");
        Assert.Equal(App.State.GameFailed, App.app.state);
        s.Do("tap newGame", "wait 2.5");
        Assert.Equal(App.State.GameInProgress, App.app.state);
        Assert.Equal(0, App.app.points.value);
        Assert.NotEmpty(Waiting());
    }
}
