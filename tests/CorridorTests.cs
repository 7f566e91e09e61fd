/*
 * Plays the corridor level through the host and reads state from the fields it prints. Corridor
 * enters the level at difficulty 2 through the cabinet's skip button. Each test then adds timed
 * waits, inputs and show commands, and a --seed option fixes the run so the times in the summary
 * match the events.
 */
using System.Text.RegularExpressions;

namespace Tests;

/// <summary>The corridor level, reached from the cabinet on a first start. The runs are fixed by their seed:
/// the hero stays in lane 1 unless moved, so seed 21 meets one patient (checked at 12 s), is hit at 41 s
/// and runs out of distance; seed 31 meets three and wins.</summary>
public class CorridorTests
{
    const string Corridor = "wait 3;press BtnDifficulty2;wait 3;press BtnSkip;wait 3;";

    /// <summary>
    /// Returns the index-th value of name=..., counted in print order. The \b anchor keeps a name
    /// from matching the end of a longer one.
    /// </summary>
    static string Field(string output, string name, int index = 0) =>
        Regex.Matches(output, @"\b" + name + @"=(\w+)")[index].Groups[1].Value;

    [Fact]
    public void SkipLeavesTheCorridorForTheSurgery()
    {
        var output = HostRun.Play(Corridor + "scene;press BtnSkip;wait 3");
        Assert.Matches(@"\[host\] scene Corridor\n(.*\n)*\[scene\] OculistCabinet loaded", output);
    }

    [Fact]
    public void PauseStopsTheFloor_ResumeMovesIt_MainMenuLeaves()
    {
        var output = HostRun.Play(Corridor + "press BtnPause;show Tile0;wait 2;show Tile0;press BtnResume;wait 1;show Tile0;press BtnMainMenu;wait 3");
        var xs = Regex.Matches(output, @"\[host\] Tile0 .* pos=\((\S+),").Select(m => m.Groups[1].Value).ToList();
        // While paused for 2 s the tile must not move, and after resume it must move.
        Assert.Equal(xs[0], xs[1]);
        Assert.NotEqual(xs[1], xs[2]);
        Assert.Contains("[scene] MainMenu loaded", output[output.IndexOf("Corridor loaded")..]);
    }

    [Fact]
    public void ASwipeOrATapAboveOrBelowTheHeroMovesHerALane()
    {
        var output = HostRun.Play(Corridor + "drag -2 -3 -2 -1 0.2;wait 0.5;show Peppa;click 0 0.4;wait 0.5;show Peppa;" +
            "click 0 -3;wait 0.5;show Peppa;drag 0 -1 0 -3 0.2;wait 0.5;show Peppa", null, "--seed 1");
        // A swipe up, a tap above, a tap below and a swipe down must give lanes 2, 3, 2 and 1 in
        // turn.
        Assert.Equal("2321", string.Concat(Regex.Matches(output, @"CurrentLine=(\d)").Select(m => m.Groups[1].Value)));
        Assert.Contains("[host] Peppa active=True tag=Player pos=(-5, 0.4, 0)", output);
    }

    [Fact]
    public void ACheckFlysTheStethoscopeOnce_EvenWhenNEndsItEarly()
    {
        var output = HostRun.Play(Corridor + "wait 12;show Peppa;key N;wait 1.2;show Peppa;wait 3;show Corridor", null, "--seed 21");
        // N ends the check early, yet the fly sound still plays exactly once and the counter
        // records the check.
        Assert.Matches(@"\[sound\] hp-6\n(.*\n)*.*IsHearing=True(.*\n)*\[sound\] Magic_1\n(.*\n)*.*IsHearing=False", output);
        Assert.Single(Regex.Matches(output, @"\[sound\] Magic_1"));
        Assert.Equal("1", Field(output, "counterPhonendoscope"));
    }

    [Fact]
    public void ACrutchWalkerComesOutOfADoorIntoLaneOneOrTwo()
    {
        // 120 samples at 0.5 s apart cover 60 s of the run.
        var output = HostRun.Play(Corridor + string.Concat(Enumerable.Repeat("wait 0.5;show Crutch1;show Crutch2;", 120)), null, "--seed 7");
        // Any walker heading to a lane must be in lane 1 or 2, never lane 3.
        Assert.Matches(@"CurrentLine=[12] isFacingRight=\w+ isGoingToLine=True", output);
        Assert.DoesNotMatch(@"CurrentLine=3 isFacingRight=\w+ isGoingToLine=True", output);
    }

    [Fact]
    public void AHitStopsTheRunUntilTheHitClipEnds_ThenTheHeroSidestepsAndWalksOn()
    {
        var output = HostRun.Play(Corridor + "wait 41.5;show Corridor;show Peppa;wait 1;show Corridor;show Peppa", null, "--seed 21");
        Assert.Contains("[sound] Удар со звездочками", output);
        // Just after the hit the hero is busy, not at relative speed, and in lane 1. A second
        // later she has sidestepped to lane 2 and walks on.
        Assert.Equal(new[] { "True", "False" }, new[] { Field(output, "IsBuzy"), Field(output, "IsBuzy", 1) });
        Assert.Equal(new[] { "False", "True" }, new[] { Field(output, "IsRelativeSpeed"), Field(output, "IsRelativeSpeed", 1) });
        Assert.Equal(new[] { "1", "2" }, new[] { Field(output, "CurrentLine"), Field(output, "CurrentLine", 1) });
    }

    [Fact]
    public void RunningOutOfDistanceWithOneCheckLosesTheLevel()
    {
        var output = HostRun.Play(Corridor + "wait 62;show Corridor;scene", null, "--seed 21");
        // After 62 s with one check, the level is lost, not won, and the corridor scene is still
        // loaded.
        Assert.Equal(new[] { "1", "True", "False" }, new[] { Field(output, "counterPhonendoscope"), Field(output, "isLoose"), Field(output, "isWin") });
        Assert.Contains("[host] scene Corridor", output);
    }

    [Fact]
    public void ThreeChecksWinAndTheHeroTakesTheLiftToTheSurgery()
    {
        var output = HostRun.Play(Corridor + "wait 64", null, "--seed 31");
        var end = output.IndexOf("[scene] OculistCabinet loaded");
        // Only the fly sounds printed before the surgery loads are counted.
        Assert.Equal(3, Regex.Matches(output[..end], @"\[sound\] Magic_1").Count);
    }
}
