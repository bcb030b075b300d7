using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J22: the UISystem HUD and OrientationScoring; J23: CsvUtil, Randomizing, GenerateContent.
public class ContentTests
{
    static string Setup() => EngineLog.Reset("contenttests");

    /// <summary>
    /// Parents without keeping the world position, so the child's local transform stays as created
    /// under the parent.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent, false);
        return go;
    }

    [Fact]
    public void HudShowsInputTextMessagesPauseAndTheMovingCoin()
    {
        Setup();
        // Wired before Awake, as the scene does; the score's children in the order UISystem reads.
        var hud = new GameObject("HUD");
        // The HUD stays inactive while its fields are set, so UISystem's Awake runs only on
        // activation below and finds them wired.
        hud.SetActive(false);
        var input = Make("InputInfo", hud.transform, typeof(Text));
        var message = Make("Message", hud.transform, typeof(Text));
        var pause = Make("Pause", hud.transform);
        var score = Make("Score", hud.transform);
        var total = Make("Total", score.transform, typeof(Text)).GetComponent<Text>();
        var coin = Make("Coin", score.transform, typeof(Text));
        Make("Target", score.transform).transform.localPosition = new Vector3(100, 0, 0);
        Make("Source", score.transform).transform.localPosition = new Vector3(0, 10, 0);
        var ui = hud.AddComponent<UISystem>();
        (ui.inputInfo, ui.message, ui.pauseObj, ui.score) = (input, message, pause, score);
        hud.SetActive(true);
        // After Awake only the input prompt shows; message, pause screen and coin start hidden.
        Assert.Equal((true, false, false, false), (input.activeSelf, message.activeSelf, pause.activeSelf, coin.activeSelf));

        ui.UpdateInputInfoText(UISystem.TextType.START_TEXT);
        Assert.Equal("Press Enter To Start", input.GetComponent<Text>().text);
        ui.UpdateInputInfoText(UISystem.TextType.LOCK_TEXT);
        Assert.Equal("Press Space Bar To Lock The Angle", input.GetComponent<Text>().text);
        ui.DisableInputInfoText();
        Assert.False(input.activeSelf);

        ui.DisplayMessage(UISystem.GAMEPLAY_MESSAGE.ADJUST_ORIENTATION);
        Assert.Equal("Adjust Orientation Towards The Target Perfectly!", message.GetComponent<Text>().text);
        // A message stays up about five seconds: still shown after 4.9 s, gone after 5.1 s.
        Engine.Run(4.9f);
        Assert.True(message.activeSelf);
        Engine.Run(0.2f);
        Assert.False(message.activeSelf);

        ui.PauseScreen();
        Assert.True(pause.activeSelf && ui.IsPauseScreenON);
        ui.ResumeButtonClicked();
        Assert.False(pause.activeSelf || ui.IsPauseScreenON);

        // The coin starts at the source, flies to the target at 200 units/s, then the total shows.
        total.text = "Total Coins: 0";
        // Two coins earned, seven in total: the coin reads "2+" and starts at the source's local
        // position.
        ui.UpdateCoinText(2, 7);
        Assert.Equal((true, "2+", new Vector3(0, 10, 0)), (coin.activeSelf, coin.GetComponent<Text>().text, coin.transform.localPosition));
        // Source (0, 10) to target (100, 0) is about 100.5 units, so at 200 units/s the flight
        // takes about 0.5 s: at 0.3 s the coin still flies and the total is unchanged, at 0.6 s it
        // has landed, is hidden and the total reads 7.
        Engine.Run(0.3f);
        Assert.True(coin.activeSelf);
        Assert.Equal("Total Coins: 0", total.text);
        Engine.Run(0.3f);
        Assert.False(coin.activeSelf);
        Assert.Equal("Total Coins: 7", total.text);
    }

    [Fact]
    public void OrientationScoringGivesCoinsByAngleBand()
    {
        var s = new OrientationScoring();
        // Select is lazy, so UpdateScore runs only when ToArray enumerates the angles, once each;
        // enumerating twice would add the coins again and break the total check.
        var coins = new[] { 0f, 30f, 30.5f, 31f, 90f, 90.5f, 91f, 180f }.Select(a =>
        {
            s.UpdateScore(a);
            return s.CurrentEarnedCoin;
        });
        // From the trace: 0 and 30 degrees give 2, 30.5 to 90 give 1, 90.5 and beyond give 0;
        // 2+2+1+1+1 makes the total of 7.
        Assert.Equal(new[] { 2, 2, 1, 1, 1, 0, 0, 0 }, coins.ToArray());
        Assert.Equal(7, s.TotalCoin);
        // Resetting the current coin keeps the total, while ResetCoins clears both, even right
        // after a new score.
        s.ResetCurrentEarnedCoin();
        Assert.Equal((0, 7), (s.CurrentEarnedCoin, s.TotalCoin));
        s.UpdateScore(5);
        s.ResetCoins();
        Assert.Equal((0, 0), (s.CurrentEarnedCoin, s.TotalCoin));
    }

    [Fact]
    public void CsvWritesItsHeaderOnceThenTheLinesAsGiven()
    {
        var file = Path.Combine(Setup(), "walk.csv");
        // File.Delete does nothing on a missing file; deleting first makes the first call take the
        // new-file path that writes the header.
        File.Delete(file);
        CsvUtil.AddLineToCsv(file, ",", "1,a\n");
        CsvUtil.AddLineToCsv(file, ",", "2,b\n");
        // The header ends with Environment.NewLine, while each line is written exactly as given,
        // here with its own \n.
        Assert.Equal("Timestamp,Position,Direction,Distance,extra1,extra2" + Environment.NewLine + "1,a\n2,b\n",
            File.ReadAllText(file));
    }

    [Fact]
    public void RandomizingPicksDistinctIndicesAndElements()
    {
        // A fixed seed makes the shuffle check below repeatable instead of failing once in 720
        // runs.
        UnityEngine.Random.InitState(3);
        var all = new[] { "a", "b", "c", "d", "e", "f" };
        for (int i = 0; i < 20; i++)
        {
            // Four distinct indices within 0..5; picking all six elements must be a permutation,
            // shown by sorting it back to the source order.
            var idx = Randomizing.PickRandomIndices(4, 6);
            Assert.Equal(4, idx.Distinct().Count());
            Assert.All(idx, x => Assert.InRange(x, 0, 5));
            Assert.Equal(all, all.PickRandom(6).OrderBy(x => x));
            Assert.Contains(all.PickRandom(), all);
        }
        Assert.NotEqual(all, all.PickRandom(6)); // shuffled (chance of the same order: 1 in 720)
        // PickIndices keeps the given order and repeats, so index 2 appears twice.
        Assert.Equal(new[] { "c", "a", "c" }, all.PickIndices(new[] { 2, 0, 2 }));
    }

    [Fact]
    public void DefaultContentHasSixTrainingsOfNineValidBlocks()
    {
        var c = GenerateContent.DefaultContent();
        // Sorting before comparing makes the check independent of the order of challenges in the
        // content.
        Assert.Equal(new[] { "Landmarks:EgoNavigationLandmarks", "Navigation:EgoNavigation", "Orientation:EgoOrientation" },
            c.egoChallenges.Select(x => x.name + ":" + x.type).OrderBy(x => x));
        Assert.Equal(new[] { "Configuration:AlloOrientationConfiguration", "Distal:AlloOrientationDistal", "Map use:AlloMap" },
            c.alloChallenges.Select(x => x.name + ":" + x.type).OrderBy(x => x));
        foreach (var ch in c.All())
        {
            Assert.Equal(9, ch.blocks.Length);
            foreach (var round in ch.blocks.SelectMany(b => b.rounds))
            {
                // Every round must name an existing map set, and landmark challenges also need a
                // scramble set at that index.
                Assert.InRange(round.mapSetIndex, 0, ch.maps.Length - 1);
                Assert.NotEmpty(ch.maps[round.mapSetIndex].sceneNames);
                if (ch.type == ChallengeType.EgoNavigationLandmarks)
                    Assert.NotEmpty(ch.scrambles[round.mapSetIndex].scramblesceneNames);
            }
        }
        var again = GenerateContent.DefaultContent();
        // The change must not reach the second result: each call has to hand out its own objects.
        c.egoChallenges[0].blocks[0].rounds[0].mapSetIndex = 99;
        Assert.NotSame(c, again);
        Assert.NotEqual(99, again.egoChallenges[0].blocks[0].rounds[0].mapSetIndex);
    }
}
