/*
 * Drives the eyesight check through the game's host and asserts on the lines it prints. Most tests
 * pass one command string to HostRun.Play, which turns each semicolon into a separate command. The
 * chart tests instead keep a Live host open, because which symbol button is right is only known
 * after the host prints the circled symbol's index. Shared strings walk the dandruff stage (Start,
 * Clicks), and helpers pick symbols, read the current row and check the effect sequence.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Tests;

/// <summary>The eyesight check (CheckEyes), played through the host.</summary>
public class CheckEyesTests
{
    const string Start = "wait 3;press BtnEyesTest;wait 3;";
    // Seven flakes for six effects: the pick after the sixth effect ends the dandruff.
    static readonly string[] Flakes = { "-7.89 1.5", "-6.89 1.5", "-5.89 1.5", "-4.89 1.5", "-7.89 0", "-6.89 0", "-5.89 0" };
    /// <summary>
    /// Each flake is clicked and then the camera and napkin are printed, so a test can check where
    /// each click moved them. The trailing wait lets the chart panel appear before it is shown.
    /// </summary>
    static readonly string Clicks = string.Concat(Flakes.Select(f => $"click {f};wait 1;show DandrufCamera;show Serviette;")) + "wait 3;show PanelTable;";

    /// <summary>A host kept running, so what is typed next can depend on what it printed.</summary>
    sealed class Live : IDisposable
    {
        /// <summary>
        /// Each Live gets its own fresh data folder, so nothing saved by another test is read in.
        /// </summary>
        readonly Process p = Process.Start(new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Host.dll")}\" --data \"{HostRun.NewDataFolder()}\"")
            { RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory });
        public string All = "";

        /// <summary>
        /// Sends the batch followed by a scene command and reads until the host's "[host] scene "
        /// answer, which marks the end of this batch's output. That marker line is dropped. If the
        /// host exits first, ReadLine returns null and whatever was read so far is returned.
        /// </summary>
        public string Do(string commands)
        {
            p.StandardInput.Write(commands.Replace(";", "\n") + "\nscene\n");
            p.StandardInput.Flush();
            string s = "", l;
            while ((l = p.StandardOutput.ReadLine()) != null && !l.StartsWith("[host] scene ")) s += l + "\n";
            // All keeps every batch, so a test can check the order of lines across several Do
            // calls.
            All += s;
            return s;
        }

        /// <summary>
        /// Input is closed before waiting, so the host reaches the end of its commands.
        /// </summary>
        public void Dispose() { p.StandardInput.Close(); p.WaitForExit(); p.Dispose(); }
    }

    /// <summary>Presses the circled symbol's button, or another one of its row.</summary>
    static string Pick(Live g, string chart, bool right = true)
    {
        // rndSymbol is the circled symbol's zero-based index, read from the chart clone's printed
        // fields.
        int r = int.Parse(Regex.Match(g.Do($"show {chart}(Clone)"), @"rndSymbol=(\d+)").Groups[1].Value);
        // Buttons are numbered from 1. For rndSymbol=2 a right pick presses BtnSymbol3 and a wrong
        // one BtnSymbol1. For rndSymbol=0 the wrong pick is BtnSymbol2, so a wrong pick never
        // presses the right button.
        return g.Do($"press BtnSymbol{(right ? r + 1 : r == 0 ? 2 : 1)};wait 0.5");
    }

    static void Complete(Live g, string chart)
    {
        // chart[6] is the digit after "table_", so "table_5" presses BtnTable5. Five right picks
        // follow, one per row.
        g.Do(Clicks + $"press BtnTable{chart[6]};wait 3");
        for (int i = 0; i < 5; i++) Pick(g, chart);
    }

    /// <summary>
    /// Only one digit is captured, so a row number above 9 would be misread.
    /// </summary>
    static int Row(Live g) => int.Parse(Regex.Match(g.Do("show SelectSymbolController"), @"rowNumber=(\d)").Groups[1].Value);

    static int Count(string output, string text) => Regex.Matches(output, Regex.Escape(text)).Count;

    static void AssertEffectsThenChartPanel(string output)
    {
        var effects = Regex.Matches(output, @"CameraFilterPack_(\w+) enabled=True").Select(m => m.Groups[1].Value).ToList();
        // Six matches that are also six distinct names means no effect was enabled twice.
        Assert.Equal(6, effects.Distinct().Count());
        Assert.Equal(6, effects.Count);
        // The hp-13 sound must come before the isDandrufDone log, with any number of lines between
        // them.
        Assert.Matches(@"\[sound\] hp-13\n(.*\n)*\[log\] isDandrufDone\n", output);
        Assert.Contains("[host] PanelTable active=True tag=Untagged pos=(165, 53, 0)", output);
    }

    [Fact]
    public void OnTwoPlusEachClickedFlakeShowsANewEffectAndMovesTheNapkin()
    {
        var output = HostRun.Play(Start + Clicks + "show Oculist");
        AssertEffectsThenChartPanel(output);
        Assert.DoesNotContain("[sound] hp-12", output); // the hint for a flake picked again
        foreach (var f in Flakes)
            Assert.Contains($"[host] DandrufCamera active=True tag=Untagged pos=({f.Replace(" ", ", ")}, -10)", output);
        Assert.Contains("[host] Serviette active=True tag=Untagged pos=(-7.09, -2.5, 0)", output);
        Assert.Contains("[host] Oculist active=True", output);
    }

    [Fact]
    public void AfterPauseAndMainMenuTheNextCheckStillAnswersAClick()
    {
        // A check started again after leaving through the pause menu must still react to the first
        // flake.
        var output = HostRun.Play(Start + "press BtnPause;wait 1;press BtnMainMenu;wait 3;press BtnEyesTest;wait 3;click -7.89 1.5;wait 1;show DandrufCamera");
        Assert.Contains("[host] DandrufCamera active=True tag=Untagged pos=(-7.89, 1.5, -10)", output);
    }

    [Fact]
    public void TheMenusPlayButtonLeadsToACheckPlayedAsOnTwoPlus()
    {
        var output = HostRun.Play("wait 3;press BtnPlay;wait 3;click -7.89 1.5;wait 1;show DandrufCamera");
        Assert.Contains("[host] DandrufCamera active=True tag=Untagged pos=(-7.89, 1.5, -10)", output);
    }

    [Fact]
    public void OnFivePlusTheDraggedFlakeCarriesTheLens()
    {
        var data = HostRun.NewDataFolder();
        // The first run only saves the five-plus choice into the shared data folder. The second
        // run starts from that saved choice.
        HostRun.Play("wait 3;press BtnDifficulty5;wait 1", data);
        var output = HostRun.Play("wait 3;press BtnDifficulty5;wait 3;press BtnPause;press BtnMainMenu;wait 3;press BtnPlay;wait 3;" +
            string.Concat(Flakes.Select(f => $"drag {f} -3 -2 0.5;show DandrufCamera;wait 1.5;")) + "wait 3;show PanelTable", data);
        Assert.Matches(@"WaitingRoom loaded(.*\n)*\[scene\] MainMenu loaded(.*\n)*\[scene\] CheckEyes loaded", output);
        AssertEffectsThenChartPanel(output);
        // Seven drags each end with the camera at (-5.5, 0), so all seven shows print the same
        // line.
        Assert.Equal(7, Count(output, "[host] DandrufCamera active=True tag=Untagged pos=(-5.5, 0, -10)"));
    }

    [Fact]
    public void ChoosingAChartCirclesASymbolOfRowOne()
    {
        var output = HostRun.Play(Start + Clicks + "press BtnTable1;wait 3;show Circle;show PanelSymbol;show BtnSymbol1;show BtnSymbol2;show BtnSymbol3");
        Assert.Contains("[log] Name: table_1", output);
        // The circle must sit at one of two x positions on the first row, at half scale.
        Assert.Matches(@"\[host\] Circle active=True tag=Untagged pos=\((2.25|3.75), 2.4, 0\)\n.*localScale=\(0.5, 0.5, 0\)", output);
        // The three symbol buttons are shown in order 1 to 3, so their names must appear as Car,
        // Star and then empty.
        Assert.Matches(@"nameSymbol=""Car""(.*\n)*.*nameSymbol=""Star""(.*\n)*.*nameSymbol=""""", output);
        Assert.Contains("[host] PanelSymbol active=True", output);
    }

    [Fact]
    public void ARightPickGoesDownARowAndAWrongOneStepsBackButNotBelowRowOne()
    {
        using var g = new Live();
        g.Do(Start + Clicks + "press BtnTable2;wait 3");
        // The first pick is right, so it plays one of the two right-pick sounds. After two right
        // picks the row is 3, which means rows start at 1.
        Assert.Matches(@"\[sound\] (Sh|B)\n", Pick(g, "table_2"));
        Pick(g, "table_2");
        Assert.Equal(3, Row(g));
        Assert.Matches(@"\[sound\] hp-(19|20)\n", Pick(g, "table_2", false));
        Assert.Equal(2, Row(g));
        Pick(g, "table_2", false);
        Assert.Equal(1, Row(g));
        // At row 1 a wrong pick plays no step-back sound, and the row stays 1.
        Assert.DoesNotMatch(@"hp-(19|20)", Pick(g, "table_2", false));
        Assert.Equal(1, Row(g));
    }

    [Fact]
    public void TheFirstReadChartReloadsTheCheck()
    {
        using var g = new Live();
        g.Do(Start);
        Complete(g, "table_1");
        g.Do("wait 3;show Dandruff1");
        Assert.Matches(@"\[sound\] hp-22\n(.*\n)*\[scene\] CheckEyes loaded\n(.*\n)*\[host\] Dandruff1 active=True", g.All);
        // The two loads are the one at the start and the reload after table_1. The reloaded check
        // starts again at row 1.
        Assert.Equal(2, Count(g.All, "[scene] CheckEyes loaded"));
        Assert.Equal(1, Row(g));
    }

    [Fact]
    public void TheSecondReadChartWinsIntoTheSurgery()
    {
        using var g = new Live();
        g.Do(Start);
        Complete(g, "table_1");
        g.Do("wait 3");
        Complete(g, "table_5");
        g.Do("show WinPanel(Clone);wait 3;show OculistCabinetController");
        Assert.Matches(@"\[sound\] hp-23\n(.*\n)*\[host\] WinPanel\(Clone\) active=True(.*\n)*\[scene\] OculistCabinet loaded\n(.*\n)*.*FinalDebug=True", g.All);
        // There are still only two loads, because finishing the second chart leads to the win
        // panel and the surgery rather than a reload.
        Assert.Equal(2, Count(g.All, "[scene] CheckEyes loaded"));
    }

    [Fact]
    public void TheLockedChartOpensOnceBoughtAndStaysBought()
    {
        var data = HostRun.NewDataFolder();
        var output = HostRun.Play(Start + Clicks + "show BtnTable6;press BtnTable6;press BtnBuyTable;wait 1;show BtnTable6;press BtnTable6", data);
        // Before buying, BtnTable6 is drawn at 0.4 alpha and is not interactable.
        Assert.Matches(@"\[host\] BtnTable6 active=True.*\n.*\n.*color=RGBA\(1.000, 1.000, 1.000, 0.400\).*\n.*interactable=False", output);
        // A single table_6 log means the press before buying opened nothing.
        Assert.Single(Regex.Matches(output, @"\[log\] Name: table_6"));
        Assert.Contains("interactable=True", output[output.LastIndexOf("[host] BtnTable6")..]);
        // The unlock happens without any "[store] purchase" line being printed.
        Assert.DoesNotContain("[store] purchase", output);
        // A second run on the same data folder shows the purchase was saved: the buy button is
        // gone, and the chart is fully opaque and interactable.
        output = HostRun.Play(Start + Clicks + "show BtnBuyTable;show BtnTable6", data);
        Assert.Contains("[host] BtnBuyTable active=False", output);
        Assert.Matches(@"\[host\] BtnTable6 active=True.*\n.*\n.*color=RGBA\(1.000, 1.000, 1.000, 1.000\).*\n.*interactable=True", output);
    }
}
