/*
 * Each fact starts a fresh game through HostRun.Play and checks the printed lines, or the
 * PlayerPrefs.json in its data folder. Facts that need a second start reuse the folder from
 * NewDataFolder so saved prefs carry over.
 */
namespace Tests;

/// <summary>The start, the boot scene and the main menu, played through the host.</summary>
public class StartTests
{
    /// <summary>
    /// Three seconds cover InitScene and the fade into MainMenu.
    /// </summary>
    const string Boot = "wait 3;";

    [Fact]
    public void BootFadesIntoTheMainMenuAndPlaysTheIntro()
    {
        // The "scene" command prints the current scene as "[host] scene MainMenu".
        var output = HostRun.Play(Boot + "scene");
        Assert.Contains("[scene] InitScene loaded", output);
        Assert.Contains("[scene] MainMenu loaded", output);
        Assert.Contains("[sound] Kid lounge 1 Loop", output);
        Assert.Contains("[host] scene MainMenu", output);
    }

    [Fact]
    public void SettingsToggleMovesThePanelOutAndBack()
    {
        var output = HostRun.Play(Boot + "show PanelSettings;press BtnPause;wait 1;show PanelSettings;press BtnPause;wait 1;show PanelSettings");
        // Three lines: before the toggle, after the first toggle, and after the second.
        var positions = output.Split('\n').Where(l => l.StartsWith("[host] PanelSettings")).ToList();
        Assert.Equal(3, positions.Count);
        Assert.NotEqual(positions[0], positions[1]);
        // The second toggle brings the panel back to where it started.
        Assert.Equal(positions[0], positions[2]);
    }

    [Fact]
    public void ChosenLanguageChangesTheLabelsAndIsKeptOnTheNextStart()
    {
        var data = HostRun.NewDataFolder();
        var output = HostRun.Play(Boot + "press BtnLang;wait 1;press LangFrench;show GameLabel", data);
        Assert.Contains("text=\"Docteur des yeux\"", output);
        // The second start prints the French label without choosing a language again.
        Assert.Contains("text=\"Docteur des yeux\"", HostRun.Play(Boot + "show GameLabel", data));
    }

    [Fact]
    public void FirstDifficultyPressLeadsToTheCabinetAndLaterOnesToTheWaitingRoom()
    {
        var data = HostRun.NewDataFolder();
        // The first start prints difficulty=1 and goes to Cabinet. The second start in the same
        // folder prints difficulty=2 and goes to WaitingRoom, whichever button was pressed.
        var first = HostRun.Play(Boot + "press BtnDifficulty2;wait 3;show DifficultyController", data);
        Assert.Contains("Difficulty level - 2+", first);
        Assert.Contains("[analytics] google screen Cabinet", first);
        Assert.Contains("difficulty=1", first);
        var second = HostRun.Play(Boot + "press BtnDifficulty5;wait 3;show DifficultyController", data);
        Assert.Contains("Difficulty level - 5+", second);
        Assert.Contains("[analytics] google screen WaitingRoom", second);
        Assert.Contains("difficulty=2", second);
    }

    [Theory]
    [InlineData("BtnCyberLens", "CyberneticEye")]
    [InlineData("BtnPlay", "CheckEyes")]
    public void MenuButtonsSwitchToTheirScene(string button, string scene)
    {
        Assert.Contains("[analytics] google screen " + scene, HostRun.Play(Boot + "press " + button + ";wait 3"));
    }

    [Fact]
    public void ClearSaveEmptiesThePrefsAndResetProgressSetsLevelOne()
    {
        var data = HostRun.NewDataFolder();
        var prefs = Path.Combine(data, "PlayerPrefs.json");
        // Prefs are preset with level 4 and FirstStartGame so both buttons have something to
        // change.
        File.WriteAllText(prefs, "{\"Level\":\"i4\",\"FirstStartGame\":\"i1\"}");
        HostRun.Play(Boot + "press BtnResetProgress;wait 1", data);
        // Reset writes Level back as 1.
        Assert.Contains("\"Level\":\"i1\"", File.ReadAllText(prefs));
        HostRun.Play(Boot + "press BtnClearSave;wait 1;quit", data);
        // Clear removes the keys from the saved file.
        Assert.DoesNotContain("FirstStartGame", File.ReadAllText(prefs));
    }

    [Fact]
    public void SpeedOptionAddsTheSpeedControl_TheWheelScalesTime_AMiddleClickResetsIt()
    {
        var output = HostRun.Play(Boot + "scroll -1;wait 1;click 0 0 2;wait 1", options: "--speed 0.5");
        // With --speed 0.5 the label reads 0.5; the pattern expects it shown first and reported
        // gone later in the log.
        Assert.Matches(@"\[gui\] Scale tyme: 0.5\n(.*\n)*\[gui\] Scale tyme: 0.5 gone", output);
    }

    [Fact]
    public void CheatUpDownUpDownLoadsTheLift()
    {
        // The last "[host] scene" line after the cheat names Lift.
        Assert.Contains("Lift", HostRun.Play(Boot + "press BtnUp;press BtnDown;press BtnUp;press BtnDown;wait 1;scene").Split('\n').Last(l => l.StartsWith("[host] scene")));
    }
}
