// The App's shared screens and services in the memory scene: pause, settings, hi-scores, shop and ads.
using System;
using System.Linq;
using Store;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the memory scene through Session commands and checks the App state each one leaves. The
/// tests check that pause freezes the timer and that play resumes it. Mute settings must survive a
/// new session started with keepPrefs. A game-over score enters the all-time and today tables, and
/// today's table empties once its stored date is a day old. The store always answers unpaid unless
/// a test switches it, so nothing unlocks and the banner hides during play.
/// </summary>
public class AppTests
{
    /// <summary>
    /// Takes the first cover Player.Touchables() lists, then the next cover whose picture equals it
    /// (samePicture true) or differs from it. It returns taps on both plus a 1.5 s wait so the turn
    /// can settle. First throws when no such partner exists.
    /// </summary>
    static string[] Covers(bool samePicture)
    {
        var covers = Player.Touchables().Where(kv => kv.Value.GetComponent<MemoryCover>() != null)
            .Select(kv => (kv.Key, kv.Value.GetComponent<MemoryCover>().coveredTile.pictureName)).ToList();
        var b = covers.Skip(1).First(c => (c.pictureName == covers[0].pictureName) == samePicture);
        return new[] { "tap " + covers[0].Key, "tap " + b.Key, "wait 1.5" };
    }

    static AudioSource Source(string name) => GameObject.Find(name).GetComponent<AudioSource>();

    [Fact]
    public void EscapePausesTheTimerAndPlayResumesItFromTheTitle()
    {
        var s = new Session("memory");
        s.Do("tap play", "wait 2");
        float time = App.app.timer.value;
        // The timer value must not move across 5 seconds of pause.
        var shown = s.Do("key escape", "wait 5", "show");
        Assert.Contains("screen: screenPause", shown);
        Assert.Equal(App.State.GamePaused, App.app.state);
        Assert.Equal(time, App.app.timer.value);
        // Only the z of the menu button is compared: 0 while paused and 20000 once play resumes.
        Assert.Equal(0, GameObject.Find("goToMenu").transform.position.z);

        Assert.Contains("screen: screenTitle", s.Do("tap menu", "show"));
        s.Do("tap play");
        Assert.Equal(App.State.GameInProgress, App.app.state);
        Assert.Equal(OneScreen.screenPlay, OneScreen.os.screenName);
        // After resuming, the timer may have run for at most one second past its paused value.
        Assert.InRange(App.app.timer.value, time - 1, time);
        Assert.Equal(20000, GameObject.Find("goToMenu").transform.position.z);
    }

    [Fact]
    public void SwitchesMuteMusicAndSoundsAndAreKeptForTheNextStart()
    {
        var s = new Session("memory");
        Assert.Contains("♪ music", s.Printed);
        Assert.Contains("pictures: iconMusic=musicOff", s.Do("tap settings", "tap musicSwitch", "tap soundsSwitch", "show"));
        Assert.True(Source("backgroundMusic").mute);
        // Sounds are off, so tapping menu plays no click.
        Assert.Empty(s.Do("tap menu"));

        // keepPrefs keeps the saved preferences, so the session starts with music off.
        s = new Session("memory", keepPrefs: true);
        Assert.DoesNotContain("♪ music", s.Printed);
        Assert.Contains("pictures: iconMusic=musicOff", s.Do("tap settings", "show"));
        // Only the music line is printed, because sounds are still off when their switch is
        // tapped.
        Assert.Equal(new[] { "♪ music" }, s.Do("tap musicSwitch", "tap soundsSwitch"));
        Assert.Contains("pictures: iconMusic=musicOn", s.Do("show"));
        Assert.Equal(new[] { "♪ click" }, s.Do("tap menu"));
    }

    [Fact]
    public void GameOverPointsEnterTheTablesAndALowerScoreEntersNowhere()
    {
        var s = new Session("memory");
        s.Do("tap play");
        s.Do(Covers(true));
        s.Do("wait 185");
        // A pair matched before time runs out is worth 20 points. That puts the score at place 1
        // in both tables, with today's date on the row.
        Assert.Equal(1, App.app.lms.hiPlace);
        Assert.Equal(1, App.app.lms.todayPlace);
        Assert.Equal(LmsHiScore.todayAsString(), App.app.todayHiScores.rows[0].date);
        var title = s.Do("tap goToMenu", "show");
        Assert.Contains("  best1: 20", title);
        Assert.Contains("  today1: 20", title);
        // The new entry is shown in bold, ahead of an empty row.
        Assert.Contains(title, l => l.StartsWith("  hiscoresLabel: <b>01.     000020     level 01</b> / 02.     000000"));

        // Dating today's first row to yesterday makes the next session treat today's table as
        // stale, while the all-time best stays.
        PlayerPrefs.SetString("today0_date", DateTime.Now.AddDays(-1).ToString(LmsHiScore.datePatt));
        PlayerPrefs.Save();
        s = new Session("memory", keepPrefs: true);
        title = s.Do("show");
        Assert.Contains("  best1: 20", title);
        Assert.Contains("  today1: 0", title);

        s.Do("tap play");
        string[] miss = Covers(false);
        s.Do(miss);
        s.Do(miss);
        s.Do("wait 181");
        // Tapping the same mismatched pair twice gives -4 in total.
        Assert.Equal(-4, App.app.points.value);
        // Place 999 means the score entered neither table, so both tables keep their earlier rows
        // and nothing is bold.
        Assert.Equal(999, App.app.lms.hiPlace);
        Assert.Equal(999, App.app.lms.todayPlace);
        Assert.Equal(new float[] { 20, 0, 0 }, App.app.everHiScores.rows.Select(r => r.points.value));
        Assert.Equal(new float[] { 0, 0, 0 }, App.app.todayHiScores.rows.Select(r => r.points.value));
        Assert.Contains(s.Do("tap goToMenu", "show"), l => l.StartsWith("  hiscoresLabel: 01.     000020") && !l.Contains("<b>"));
    }

    [Fact]
    public void TheStoreAnswersUnpaidSoNothingUnlocksAndAdsPulse()
    {
        var s = new Session("memory");
        Assert.True(AdNetwork.BannerVisible);
        Assert.Contains("screen: screenShop", s.Do("tap showShop", "show"));
        var printed = s.Do("tap removeAds", "tap buyFullVersion", "tap rateMe", "tap moreApps");
        // removeAds and buyFullVersion buy the same product id, so two unpaid answers are printed.
        Assert.Equal(2, printed.Count(l => l == "store: buy example.games.product.remove.ads: not paid"));
        // rateMe and moreApps only print the market address they would open.
        Assert.Contains("would open market://details?id=example.games", printed);
        Assert.Contains("would open market://search?q=example.games", printed);
        Assert.False(App.FastCheckFullVersion());
        s.Do("tap menu");
        Assert.Contains("showShop", s.Touchables());

        s.Do("tap play", "wait 12");
        Assert.True(AdNetwork.BannerVisible);
        // The timer line's x scale follows the timer's ratio to two decimals.
        Assert.Equal(App.app.timer.currentRatio(), GameObject.Find("timerLine").transform.localScale.x, 2);
        // After 70 seconds of play in all, the banner hides.
        Assert.Contains("ad: banner hidden", s.Do("wait 58"));
        Assert.False(AdNetwork.BannerVisible);

        s.Do("tap pause", "tap menu", "tap showShop");
        // The paid switch is static, so finally switches it back even when the assert fails;
        // otherwise later tests would see a paid store.
        AppStore.SetPaidForTest(true);
        try
        {
            Assert.Contains("store: buy example.games.product.remove.ads: paid", s.Do("tap buyFullVersion"));
        }
        finally
        {
            AppStore.SetPaidForTest(false);
        }
        Assert.True(App.FastCheckFullVersion());
        Assert.False(AdNetwork.Enabled);
        s.Do("tap menu");
        // Once the full version is bought, the shop button is no longer offered on the title.
        Assert.DoesNotContain("showShop", s.Touchables());
    }
}
