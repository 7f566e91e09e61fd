/*
 * Plays the story scenes through HostRun and checks scene order, sound lines and the positions
 * printed by "show". Win plays the lens mini-game twice. The first play lists the scene to learn
 * which glass is asked for and where it lies; the second play repeats the same leading script,
 * clicks there and continues. Scenes and X parse the log into the loaded scene names and an
 * object's last logged x position.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace Tests;

/// <summary>The story scenes (Cabinet, WaitingRoom, Lift, OculistCabinet), played through the host.</summary>
public class StoryTests
{
    const string Lenses = "wait 3;press BtnChooseLens;wait 3";

    /// <summary>Plays the lens mini-game to its win: a first run finds the item asked for, the second clicks it.</summary>
    static string Win(string before, string after, string data = null)
    {
        // Only the second play gets the data folder. Both plays must ask for the same item.
        var pick = HostRun.Play(before + ";show GlassController;list");
        var name = Regex.Match(pick, "nameGlass=\"(\\w+)\"").Groups[1].Value;
        // Captures x and y from a list line such as "] NAME (1.5, -2, 0)", which becomes "click
        // 1.5 -2".
        var at = Regex.Match(pick, "\\] +" + name + " \\((\\S+), (\\S+),");
        // The first five letters name the object shown; the facts expect Glass or Lense. A name
        // shorter than five characters throws.
        return HostRun.Play($"{before};click {at.Groups[1].Value} {at.Groups[2].Value};wait 4;show {name[..5]};{after}", data);
    }

    static List<string> Scenes(string output) => Regex.Matches(output, @"\[scene\] (\w+) loaded").Select(m => m.Groups[1].Value).ToList();

    /// <summary>
    /// Takes the last matching show line, so the position reflects the latest show. The value is
    /// parsed with the invariant culture.
    /// </summary>
    static float X(string output, string name) =>
        float.Parse(Regex.Matches(output, @"\[host\] " + name + @" active=\w+ tag=\w+ pos=\((\S+),").Last().Groups[1].Value, CultureInfo.InvariantCulture);

    [Fact]
    public void StoryRunsFromTheCabinetThroughEveryScene()
    {
        var output = Win("wait 3;press BtnDifficulty2;wait 12;press BtnMainMenu;wait 3;press BtnChooseLens;wait 3",
            "wait 14;click -7 -1.5;wait 11;press BtnSkip;wait 25");
        // Only the first eleven loads are compared; any later ones, such as BlurSymbol, are
        // checked further down.
        Assert.Equal(new[] { "InitScene", "MainMenu", "Cabinet", "Corridor", "MainMenu", "ChooiceContactLenses", "OculistCabinet",
            "WaitingRoom", "Cabinet", "Lift", "OculistCabinet" }, Scenes(output).Take(11));
        Assert.Matches(@"Cabinet loaded\n(.*\n)*\[sound\] hp-2\n\[sound\] hp-3\n\[sound\] phone\n\[sound\] Shagi\n\[sound\] hp-4\n", output);
        Assert.Matches(@"\[host\] (Glass|Lense) active=True tag=\w+ pos=\(0, 0,", output);
        Assert.Matches(@"Lift loaded(.*\n)*\[sound\] Г_Шаг1\n", output);
        Assert.Matches(@"OculistCabinet loaded(.*\n)*\[sound\] hp-9\n", output);
        Assert.Matches(@"hp-9\n(.*\n)*\[sound\] hp-58\n(.*\n)*\[scene\] BlurSymbol loaded", output);
    }

    [Fact]
    public void OnFivePlusOnlyThePatientWithTheClocksTimeGoesAndPauseFreezesTheRoom()
    {
        var data = HostRun.NewDataFolder();
        // This first start uses up the first difficulty press, so later starts in this folder go
        // to WaitingRoom instead of Cabinet.
        HostRun.Play("wait 3;press BtnDifficulty5", data);
        var names = new[] { "Cat", "Dog", "Fox", "Jiraffe", "Racoon" };
        var xs = new[] { "-7", "-4.6", "-2.2", "0.2", "2.6" };
        var output = HostRun.Play("wait 3;press BtnDifficulty5;wait 3;press BtnPause;press BtnMainMenu;wait 3;press BtnDifficulty5;wait 2;" +
            "press BtnPause;wait 10;show Nurse;press BtnResume;wait 6;show Nurse;show Clock;" +
            string.Concat(names.Select((n, i) => $"show Card{n};click {xs[i]} -1.5;wait 0.5;")) + "wait 1;" +
            string.Concat(names.Select(n => $"show {n};")) + "wait 10", data);
        // Skip(2) leaves out InitScene and MainMenu.
        Assert.Equal(new[] { "WaitingRoom", "MainMenu", "WaitingRoom", "Cabinet" }, Scenes(output).Skip(2));
        Assert.Contains("[host] Nurse active=True tag=Untagged pos=(8.76, -1, 0)\n", output);
        // The nurse is at 8.76 after ten paused seconds and at 4.27 after six resumed ones, so she
        // moves only while the game runs.
        Assert.Contains("[host] Nurse active=True tag=Untagged pos=(4.27, -1, 0)\n", output);
        // Matches lazily from the object's show line to the first TextMesh text after it.
        string Text(string name) => Regex.Match(output, @"\[host\] " + name + @" (.*\n)*?.*TextMesh text=""([^""]*)""").Groups[2].Value;
        // Patients whose last x differs from the x clicked; exactly one must have moved.
        var moved = names.Where((n, i) => X(output, n) != float.Parse(xs[i], CultureInfo.InvariantCulture)).ToList();
        Assert.Single(moved);
        Assert.NotEqual("Cat", moved[0]); // so a wrong patient was clicked before the right one
        // The moving patient's card shows the same time as the clock.
        Assert.Equal(Text("Clock"), Text("Card" + moved[0]));
    }

    [Fact]
    public void LiftPauseFreezesTheRideResumeGoesOnAndMainMenuLeaves()
    {
        var output = HostRun.Play("wait 3;press BtnUp;press BtnDown;press BtnUp;press BtnDown;wait 2;press BtnPause;wait 30;" +
            "show StageIndicator;press BtnResume;wait 1;show StageIndicator;press BtnPause;press BtnMainMenu;wait 3");
        Assert.Equal(new[] { "Lift", "MainMenu" }, Scenes(output).Skip(2));
        Assert.Contains("[host] StageIndicator active=True tag=Untagged pos=(-4.51, 1.62, 0)\n", output);
        // -4.51 after thirty paused seconds and -3.54 after one resumed second: the ride moves
        // only after resume.
        Assert.Contains("[host] StageIndicator active=True tag=Untagged pos=(-3.54, 1.62, 0)\n", output);
    }

    [Fact]
    public void FirstWinDressesThePatientAsksForARatingAndIsSaved()
    {
        var data = HostRun.NewDataFolder();
        var output = Win(Lenses, "click 6.5 1;press BtnPause;wait 10;show Dog;press BtnMainMenu;wait 3", data);
        Assert.Equal(new[] { "ChooiceContactLenses", "OculistCabinet", "MainMenu" }, Scenes(output).Skip(2));
        Assert.Matches(@"\[host\] (Glass|Lense) active=True tag=\w+ pos=\(0, 0,", output);
        Assert.Contains("[sound] rate_me_en", output);
        Assert.Matches(@"\[ad\] rewarded .* opened", output);
        // The dressed patient ends at x 0.
        Assert.Equal(0f, X(output, "Dog"));
        // A later start with the same folder prints the saved win count of 1.
        Assert.Contains("counterWin=1", HostRun.Play("show ManagerMiniGame", data));
    }
}
