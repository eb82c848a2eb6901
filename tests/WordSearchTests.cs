// Word search: its labels and board; only the timer ends a game.
using System.Linq;
using UnityEngine;
using Xunit;

public class WordSearchTests
{
    [Fact]
    public void ANewGameShowsTheLabelsAndABoardOfLettersAndOnlyTimeEndsIt()
    {
        var s = new Session("wordsearch");
        s.Do("tap play");
        var shown = s.Do("show");
        // Both answer labels show their words in the sage's answerPredefined colour.
        Assert.Contains("  answertomato: tomato", shown);
        Assert.Contains("  answercarrot: carrot", shown);
        foreach (string label in new[] { "answertomato", "answercarrot" })
            Assert.Equal(App.app.sage.sageColors.answerPredefined, GameObject.Find(label).GetComponent<TextMesh>().color);

        // The board holds 64 touchable letter pieces, all "A", on 8 distinct x and 8 distinct y
        // positions.
        var letters = Player.Touchables().Where(kv => kv.Value.GetComponent<Piece>() != null).Select(kv => kv.Value).ToList();
        Assert.Equal(64, letters.Count);
        Assert.Equal(new[] { "A" }, letters.Select(g => g.GetComponent<TextMesh>().text).Distinct());
        Assert.Equal(8, letters.Select(g => g.transform.position.x).Distinct().Count());
        Assert.Equal(8, letters.Select(g => g.transform.position.y).Distinct().Count());
        // The answer labels can't be touched.
        Assert.DoesNotContain("answertomato", s.Touchables());

        Vector3 at = letters[0].transform.position;
        // Tapping and dragging across letters and then waiting 60 s moves no letter, removes none
        // and doesn't end the game.
        s.Do("tap answerA#1", "drag answerA#1 answerA#10", "wait 60");
        Assert.Equal(at, letters[0].transform.position);
        Assert.Equal(64, s.Touchables().Count(n => n.StartsWith("answerA")));
        Assert.Equal(App.State.GameInProgress, App.app.state);

        // The game ends, with "♪ gameOver" and GameFailed, only once the further 121 s run out.
        Assert.Contains("♪ gameOver", s.Do("wait 121"));
        Assert.Equal(App.State.GameFailed, App.app.state);
    }
}
