// The blocks game: choose a picture on the title, then copy it with palette bricks.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the blocks scene: steps through the title pictures, meets a locked level that opens the
/// shop, then builds a free picture brick by brick with palette drags.
/// </summary>
public class BlocksTests
{
    /// <summary>
    /// Blocks whose parent object has the given name; every block is expected to have a parent.
    /// </summary>
    static Block[] In(string box) => UnityEngine.Object.FindObjectsOfType<Block>().Where(b => b.transform.parent.name == box).ToArray();

    // Where to release a palette block so that, lifted 60 up by the drag, it lands on the pattern spot at (x, y).
    static string Spot(float x, float y)
    {
        // Pattern coordinates are doubled onto the building box. For example, Spot(-16, -96) lands
        // at box + (-32, -192), which is the local position checked below. Invariant formatting
        // keeps '.' as the decimal point in any culture.
        Vector3 p = GameObject.Find("buildingBox").transform.position + new Vector3(x, y) * 2;
        return FormattableString.Invariant($"{p.x} {p.y - 60}");
    }

    [Fact]
    public void PicturesStepAndWrapLockedOnesOpenTheShopAndAFreeOneIsBuiltBrickByBrick()
    {
        var s = new Session("blocks");
        Assert.Equal(3, In("titlePuzzlePreview").Length);
        s.Do("tap nextPuzzle");
        Assert.Equal(6, In("titlePuzzlePreview").Length);
        s.Do("tap priorPuzzle", "tap priorPuzzle");
        // Stepping back twice from the second picture wraps past 0 to level 24.
        Assert.Equal(24, App.app.sage.currentLevel);
        Assert.Contains("  titleFullVersionText: full Version", s.Do("show"));
        s.Do("tap startCurrentLevel");
        Assert.Contains("screen: screenShop", s.Do("show"));
        // The locked level only opens the shop; the game stays waiting to start.
        Assert.Equal(App.State.GameWaitToStart, App.app.state);

        s = new Session("blocks");
        s.Do("tap startCurrentLevel");
        Assert.Equal(App.State.GameInProgress, App.app.state);
        Assert.Equal(3, In("previewBox").Length);
        Assert.Single(In("buildingBox"));
        Assert.All(In("toolBox"), b => Assert.Equal(Block.BlockColor.red, b.color));
        Assert.Equal(5, s.Touchables().Count(n => n.StartsWith("colorChooser")));

        var wrong = s.Do("drag toolBlock(Clone)#1 " + Spot(-16, -96), "tap colorChooser(Clone)#3", "drag toolBlock(Clone)#3 " + Spot(0, -112));
        // A brick on the wrong spot and a brick in the wrong colour each sound wrong once.
        Assert.Equal(2, wrong.Count(l => l == "♪ wrong"));
        Assert.All(In("toolBox"), b => Assert.Equal(Block.BlockColor.blue, b.color));

        float time = App.app.timer.value;
        s.Do("drag toolBlock(Clone)#1 " + Spot(-16, -96), "wait 1");
        Assert.Equal(10, App.app.points.value);
        // A correct brick adds more than 55 seconds to the timer.
        Assert.True(App.app.timer.value > time + 55);
        Assert.Contains(In("buildingBox"), b => b.transform.localPosition == new Vector3(-32, -192));
        Assert.Contains("♪ roundComplete", s.Do("drag toolBlock(Clone)#1 " + Spot(16, -96)));
        s.Do("wait 3");
        Assert.Equal(1, App.app.round.Int());
        Assert.Equal(6, In("previewBox").Length);
    }
}
