/*
 * Plays the colour plates and the blurred symbols from the main menu through the host. Each test
 * repeats the same inputs until the level ends, then counts exact sound and scene lines.
 */
namespace Tests;

/// <summary>The colour plates (Daltonism) and the blurred symbols (BlurSymbol), reached from the main menu.</summary>
public class PlatesTests
{
    static string Repeat(string commands, int times) => string.Concat(Enumerable.Repeat(commands, times));

    static int Count(string output, string line) => output.Split('\n').Count(l => l.Trim() == line);

    [Fact]
    public void ClickingAroundThePlatesFindsEverySymbolAndEndsInTheSurgery()
    {
        // Twelve rounds of three clicks at fixed points must produce nine finds and four
        // ZvykZaleta sounds.
        var output = HostRun.Play("wait 3;press BtnDaltonism;wait 3" + Repeat(";click -2 1.5;click 0 -1;click 2 1.5;wait 1", 12));
        Assert.Equal(9, Count(output, "[sound] Poyav instrym"));
        Assert.Matches(@"\[sound\] hp-7[789]", output);
        Assert.Equal(4, Count(output, "[sound] ZvykZaleta"));
        Assert.Contains("[sound] Yspeshno vupolneno", output);
        Assert.Contains("[scene] OculistCabinet loaded", output);
    }

    [Fact]
    public void FourRightPicksOfTheBlurredSymbolEndInTheSurgery()
    {
        var output = HostRun.Play("wait 3;press BtnBlurSymbol;wait 3" + Repeat(";press BtnSymbol1;wait 2", 30));
        Assert.Contains("[sound] hp-19", output);
        // hp-18 marks the win. Four hp-16 sounds must come before it, and the surgery load after
        // it.
        var win = output.IndexOf("[sound] hp-18");
        Assert.Equal(4, Count(output.Substring(0, win), "[sound] hp-16"));
        Assert.Contains("[scene] OculistCabinet loaded", output.Substring(win));
    }

    [Fact]
    public void EscapeLeavesForTheMainMenu_ASecondOneDuringTheChangeDoesNothing()
    {
        var output = HostRun.Play("wait 3;press BtnDaltonism;wait 3;key Escape;key Escape;wait 3;scene");
        Assert.Contains("[host] scene MainMenu", output);
        // MainMenu loads once at the start and once for the first Escape. The second Escape,
        // pressed during the change, adds no further load.
        Assert.Equal(2, Count(output, "[scene] MainMenu loaded"));
    }
}
