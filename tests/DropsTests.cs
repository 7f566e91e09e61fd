/*
 * Plays the eye-drop mini-game through the host with fixed seeds, comparing two-plus clicks with
 * five-plus drags. Command strings build each step of a round: Dilate drags the dilator onto the
 * eye, Spray and Wipe treat the blot, and Remove drags the dilator back off. The assertions count
 * sound and scene lines.
 */
namespace Tests;

/// <summary>The eye drops (EyesDilator, DripEyes, EyesDilatorDelete), reached from the main menu's mini-game button.</summary>
public class DropsTests
{
    const string TwoPlus = "wait 3;press BtnDripEye;wait 3;", FivePlus = "wait 3;press BtnDripEye;press BtnDifficulty5;wait 3;";
    // ControllerDripEye.Start rolls the round: on these paths seed 1 gives the aerosols, seed 2 the reagents.
    const string Aerosols = "--seed 1", Reagents = "--seed 2";
    /// <summary>
    /// Dilate drags the dilator from its place to the eye over 2 s. Remove drags it from the eye to
    /// (-5.5, -1.6).
    /// </summary>
    const string Dilate = "drag -6.89 0 2.5 0 2;wait 3;", Remove = "drag 2.5 0 -5.5 -1.6 2;wait 4;";
    // Each can sprayed slowly across the blot, then a cotton bud taken below the eye and swept along the mucus.
    const string Spray = "drag -5.47 2.4 3.5 0.3 14;wait 4;drag -5.47 0 3.5 0.3 14;wait 4;drag -5.47 -2.4 3.5 0.3 14;wait 4;";
    const string Wipe = "drag -4.5 2 -2.5 -3.1 1;drag -3.5 -3.1 6.2 -3.1 9;wait 6;";

    /// <summary>
    /// Only whole trimmed lines are counted, so "[sound] hp-31" is not counted inside a longer
    /// line.
    /// </summary>
    static int Count(string output, string line) => output.Split('\n').Count(l => l.Trim() == line);

    [Fact]
    public void TheDilatorOpensTheEyeOnAClick_OnFivePlusOnlyDraggedOntoIt()
    {
        var two = HostRun.Play(TwoPlus + "click -6.89 0;wait 3");
        Assert.Contains("[sound] Razkrivayt glaz", two);
        Assert.Contains("[scene] DripEyes loaded", two);
        // The click and the short drag to (0, 3) must leave the dilator in place and the scene
        // unchanged. Only Dilate, which drags it onto the eye, opens the eye here.
        var five = HostRun.Play(FivePlus + "click -6.89 0;drag -6.89 0 0 3 1;wait 2;show Dilator;scene;" + Dilate);
        Assert.Contains("[host] Dilator active=True tag=Untagged pos=(-6.89, 0, 0)", five);
        Assert.True(five.IndexOf("[host] scene EyesDilator") < five.IndexOf("[sound] Razkrivayt glaz"));
        Assert.Contains("[scene] DripEyes loaded", five);
    }

    [Fact]
    public void OnTwoPlusClicksDropTheActiveReagent_TraysFollow_BudsWipe_TheDilatorComesOffOnce()
    {
        // Three passes over the bacteria: a click on another colour only stops the bacterium.
        string pass = string.Concat(Enumerable.Range(0, 9).Select(i => $"click {1.5 * (i % 3)} {1.6 - 1.3 * (i / 3)};wait 3;"));
        var output = HostRun.Play(TwoPlus + "click -6.89 0;wait 3;" + pass + "show TrayReagentRed;show BacteriumBlue1;" + pass + pass
            + "click -4.5 2;wait 4;click -4.5 0;wait 4;click -4.5 -2;wait 8;click 2.5 0;click 2.5 0;wait 3", null, Reagents);
        Assert.Contains("[sound] hp-29", output);
        Assert.Contains("[host] TrayReagentRed active=False", output);
        Assert.Contains("[host] BacteriumBlue1 active=True", output);
        Assert.Equal(9, Count(output, "[sound] drop"));
        Assert.DoesNotContain("Exception", output);
        Assert.Contains("[sound] hp-31", output);
        Assert.Contains("[sound] hp-33", output);
        Assert.Equal(1, Count(output, "[sound] Yspeshno vupolneno"));
        // The last EyesDilator load comes after EyesDilatorDelete, so removing the dilator leads
        // on to a new round.
        Assert.True(output.LastIndexOf("[scene] EyesDilator loaded") > output.IndexOf("[scene] EyesDilatorDelete loaded"));
    }

    [Fact]
    public void OnFivePlusAReagentOnTheWrongColourLeavesIt_OnTheRightOneDrops()
    {
        var output = HostRun.Play(FivePlus + Dilate + "drag -5.47 0 3.15 -1.45 2;wait 1;show BacteriumRed3;drag -5.47 2.8 1.65 1.15 2;wait 2;show BacteriumRed1", null, Reagents);
        Assert.Contains("[host] BacteriumRed3 active=True", output);
        // Only the drop on the right colour plays. BacteriumRed1 no longer exists afterwards, so
        // show reports it missing.
        Assert.Equal(1, Count(output, "[sound] drop"));
        Assert.Contains("[error] show BacteriumRed1: no object BacteriumRed1", output);
    }

    [Fact]
    public void WrongCansMakeTheBlotLaugh_TheRightOneBurnsIt_TwoRoundsLeadBackToTheSurgery()
    {
        string round = Dilate + Spray + Wipe + Remove;
        var output = HostRun.Play(FivePlus + round + "scene;" + round, null, Aerosols);
        // These counts cover both rounds together: hp-34, hp-31 and the success sound each appear
        // twice.
        Assert.Equal(2, Count(output, "[sound] hp-34"));
        Assert.Contains("[sound] hp-36", output);
        Assert.Equal(2, Count(output, "[sound] hp-31"));
        Assert.Contains("[sound] hp-37", output);
        Assert.Equal(2, Count(output, "[sound] Yspeshno vupolneno"));
        Assert.Contains("[host] scene EyesDilator", output);
        Assert.Contains("[scene] OculistCabinet loaded", output);
    }

    [Fact]
    public void OnTwoPlusAClickedCanSpraysTheBlot_AWrongOneLaughsAndComesBack()
    {
        var output = HostRun.Play(TwoPlus + "click -6.89 0;wait 8;click -5.47 2.4;wait 8;show Aerosol0;click -5.47 0;wait 8", null, Aerosols);
        Assert.Contains("[sound] hp-36", output);
        // The wrong can clicked first must be back at its start, (-5.47, 2.4), before the next can
        // is clicked.
        Assert.Contains("[host] Aerosol0 active=True tag=Untagged pos=(-5.47, 2.4, 0)", output);
        Assert.Contains("[sound] hp-31", output);
    }

    [Fact]
    public void PauseSlidesTheToolsAway_ResumeBringsThemBack_RReloads_MenuLeaves()
    {
        var output = HostRun.Play(TwoPlus + "click -6.89 0;wait 3;press BtnPause;wait 1;show PanelReagent;press BtnResume;wait 1;show PanelReagent;"
            + "key R;wait 3;press BtnPause;press BtnMainMenu;wait 3;scene", null, Reagents);
        Assert.Contains("[host] PanelReagent active=True tag=Untagged pos=(-3, 0, 0)", output);
        Assert.Contains("[host] PanelReagent active=True tag=Untagged pos=(-0.27, 0, 0)", output);
        // R reloads the scene, so DripEyes loads twice. The panel positions -3 and -0.27 must both
        // appear.
        Assert.Equal(2, Count(output, "[scene] DripEyes loaded"));
        Assert.Contains("[host] scene MainMenu", output);
    }
}
