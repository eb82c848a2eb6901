// The cross puzzles: addition/subtraction and multiplication on a 5×5 diagram.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the addition and multiplication cross scenes and checks that each row and column of the
/// 5×5 diagram holds a true equation, level after level.
/// </summary>
public class CrossTests
{
    /// <summary>
    /// The first box with that name; a number's boxes share one name, so this box may hold any
    /// digit of it.
    /// </summary>
    static AnswerBox Box(int ord) => Object.FindObjectsOfType<AnswerBox>().First(b => b.name == "answerBox" + ord);
    /// <summary>
    /// Joins the correct values of all boxes named answerBox&lt;ord&gt;, ordered left to right. For
    /// example, "1" at x 0 and "4" at x 20 give 14.
    /// </summary>
    static int Number(int ord) => int.Parse(string.Concat(Object.FindObjectsOfType<AnswerBox>().Where(b => b.name == "answerBox" + ord).OrderBy(b => b.transform.position.x).Select(b => b.correctValue)));

    [Fact]
    public void AdditionCrossesScoreLevelByLevelWithBalloonsAndSubtractFromLevelFive()
    {
        var s = new Session("add");
        s.Do("tap play");
        // Ordinals are sorted as strings, so 4 comes after 22.
        Assert.Equal(new[] { 14, 20, 22, 4 }, ClockTests.Waiting().Select(b => int.Parse(b.name.Substring(9))).OrderBy(o => o.ToString()));
        // Rows and columns read as equations, for example 0 + 2 = 4 across and 2 + 12 = 22 down.
        Assert.Equal(Number(0) + Number(2), Number(4));
        Assert.Equal(Number(2) + Number(12), Number(22));
        Assert.Equal("+", Box(5).correctValue);
        Assert.Equal(Color.cyan, Box(0).answer.GetComponent<TextMesh>().color);

        Assert.Contains("♪ incorrectAnswer", s.Do("drag " + (Number(4) + 1) % 10 + " answerBox4"));
        Emitter balloons = GameObject.Find("emitterGeneral").GetComponent<Emitter>();
        for (int round = 1; round <= 4; round++)
        {
            int flown = balloons.counts.playEmitted;
            Assert.Contains("♪ roundComplete", ClockTests.Fill(s));
            // Balloons fly only after rounds 1 and 4, where round % 3 is 1.
            Assert.Equal(round % 3 == 1, balloons.counts.playEmitted > flown);
            s.Do("wait 3");
            Assert.Equal(round, App.app.round.Int());
            Assert.Equal(App.State.GameInProgress, App.app.state);
        }
        // After four rounds the diagram uses subtraction.
        Assert.Equal("-", Box(1).correctValue);
        Assert.Equal(Number(0) - Number(10), Number(20));
    }

    [Fact]
    public void MultiplicationCrossesHoldProductsOfTheLevelsFactorsForTenLevels()
    {
        var s = new Session("multiplication");
        s.Do("tap play");
        var drops = new List<string>();
        for (int level = 0; level < 10; level++)
        {
            Assert.Equal(level, App.app.sage.currentLevel);
            Assert.Equal("*", Box(11).correctValue);
            foreach (int f in new[] { Number(0), Number(2), Number(10), Number(12) })
                Assert.InRange(f, level < 4 ? 0 : 2, level < 2 ? 3 : level < 4 ? level + 2 : level);
            Assert.Equal(Number(0) * Number(2), Number(4));
            Assert.Equal(Number(10) * Number(12), Number(14));
            Assert.Equal(Number(0) * Number(10), Number(20));
            Assert.Equal(Number(2) * Number(12), Number(22));
            drops.AddRange(ClockTests.Waiting().Select(ClockTests.Label));
            ClockTests.Fill(s);
            s.Do("wait 3");
        }
        // At least one number needed the #k form, so names repeated among the boxes.
        Assert.Contains(drops, d => d.Contains('#'));
        // After the tenth level is filled, the level index stays at 9.
        Assert.Equal(9, App.app.sage.currentLevel);
        Assert.Equal(App.State.GameInProgress, App.app.state);
    }
}
