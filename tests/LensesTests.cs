/*
 * Tests the choice of glasses and lenses and the cybernetic eye in two ways. LensesTests drives
 * the host process with clicks or drags at the item positions in Items and checks sounds, scenes
 * and printed object state. LensesInProcessTests runs inside the booted game from the InProcess
 * collection, because a bought cyber lens can only be set up from test code. It presses buttons,
 * simulates mouse clicks and reads controller fields directly, and afterwards it restores the data
 * path and returns to the main menu.
 */
using System.Text.RegularExpressions;
using FenveFen;
using UnityEngine;
using UnityEngine.UI;

namespace Tests;

/// <summary>The glasses and lenses (ChooiceContactLenses) and the cybernetic eye, reached from the main menu.</summary>
public class LensesTests
{
    // The items other than the cyber lens (at -3.6), from the bottom of the panel up.
    static readonly (string name, float y)[] Items = { ("LenseYellow", -1.8f), ("LenseGreen", 0), ("GlassBlue", 1.8f), ("GlassRed", 3.6f) };

    static int Count(string output, string pattern) => Regex.Matches(output, pattern).Count;

    /// <summary>Every item tried before the right one is taken off; the right one wins into the surgery.</summary>
    static void AssertWrongOffRightWins(string output)
    {
        // The right item's name comes from the printed GlassController, so that show must come
        // before the picks.
        string right = Regex.Match(output, "nameGlass=\"(\\w+)\"").Groups[1].Value;
        // Items are tried bottom-up, so the right item's index equals the number of wrong items
        // taken off. For GlassBlue at index 2, that is two hp-24 or hp-25 sounds.
        Assert.Equal(Array.FindIndex(Items, i => i.name == right), Count(output, @"\[sound\] hp-2[45]"));
        Assert.Contains("[sound] hp-27", output);
        Assert.Contains("[sound] Yspeshno vupolneno", output);
        Assert.Contains("[scene] OculistCabinet loaded", output);
    }

    [Fact]
    public void OnTwoPlusAClickSendsTheItemToThePatient()
    {
        var output = HostRun.Play("wait 3;press BtnChooseLens;wait 2;show GlassController;" + string.Concat(Items.Select(i => $"click -6.89 {i.y};wait 2.5;")) + "wait 2");
        AssertWrongOffRightWins(output);
    }

    [Fact]
    public void OnFivePlusTheItemIsDraggedThere_DroppedShortItGoesBack()
    {
        // The first drag ends at (0, 0), short of the patient, so the yellow lens must be back at
        // its start. The later drags go all the way to (6, 1).
        var output = HostRun.Play("wait 3;press BtnChooseLens;press BtnDifficulty5;wait 2;show DifficultyController;show GlassController;drag -6.89 -1.8 0 0 0.5;wait 1;show LenseYellow;" + string.Concat(Items.Select(i => $"drag -6.89 {i.y} 6 1 1;wait 2.5;")) + "wait 2");
        // After BtnDifficulty5 is pressed, the printed difficulty field must read 2.
        Assert.Contains("difficulty=2", output);
        Assert.Contains("[host] LenseYellow active=True tag=Lense pos=(-6.89, -1.8, 1)", output);
        AssertWrongOffRightWins(output);
    }

    [Fact]
    public void ARemovedItemIsNotWornInTheSurgery()
    {
        // Seed 1 asks for the red glass: the green lens goes on first and is taken off again.
        var output = HostRun.Play("wait 3;press BtnChooseLens;wait 2;click -6.89 0;wait 3;click -6.89 3.6;wait 6;show Glass;show Lense", null, "--seed 1");
        Assert.Contains("[sound] hp-24", output);
        Assert.Matches(@"\[host\] Glass active=True(.*\n)*\[host\] Lense active=False", output);
    }

    [Fact]
    public void OnFivePlusTheUnboughtCyberLensCannotBeDraggedOn()
    {
        var output = HostRun.Play("wait 3;press BtnChooseLens;press BtnDifficulty5;wait 2;drag -6.89 -3.6 6 1 1;wait 5;show LenseCyber;show PanelBuy");
        // After the drag the cyber lens is still at its place in the panel, at depth 1, and the
        // buy panel is open.
        Assert.Contains("[host] LenseCyber active=True tag=CyberLens pos=(-6.89, -3.6, 1)", output);
        Assert.Contains("[host] PanelBuy active=True", output);
        Assert.DoesNotContain("[sound] ZvykZaleta", output);
    }

    [Fact]
    public void LockedCyberLensOpensTheBuyPanel_TheStoreRefuses_CloseHidesIt()
    {
        var output = HostRun.Play("wait 3;press BtnChooseLens;wait 2;click -6.89 -3.6;wait 1;show BtnBuy;press BtnBuy;wait 1;press BtnBuy;press BtnClose;wait 1;show BtnBuy;show LenseCyber");
        var buy = output.Split('\n').Where(l => l.StartsWith("[host] BtnBuy")).ToList();
        // The first show, after the click, and the second, after Close, must report these two
        // positions.
        Assert.StartsWith("[host] BtnBuy active=True tag=Untagged pos=(0, -150, 0)", buy[0]);
        Assert.StartsWith("[host] BtnBuy active=True tag=Untagged pos=(0, 0, 0)", buy[1]);
        // The first press starts the store, the second asks it.
        Assert.Matches(@"\[host\] BtnBuy (.*\n)*\[store\] billing started.*\n\[store\] inventory: nothing bought\n(.*\n)*\[store\] purchase cyberlens: not paid", output);
        // The cyber lens stays at its place at depth 0, and the ZvykZaleta sound never plays.
        Assert.Contains("[host] LenseCyber active=True tag=CyberLens pos=(-6.89, -3.6, 0)", output);
        Assert.DoesNotContain("[sound] ZvykZaleta", output);
    }

    [Fact]
    public void LensSetPanelsRiseAndDrop_BuyingUnlocksTheSet()
    {
        var output = HostRun.Play("wait 3;press BtnChooseLens;wait 2;press BtnLockLense;wait 1;show PanelUnlock;press BtnBackLense;wait 1;show PanelUnlock;"
            + "press BtnLockLenseExclusive;wait 1;show PanelUnlockExclusive;press BtnBuyLenseExclusive;wait 1;show PanelUnlockExclusive;show UILock");
        // Each panel is open at (0, 0) and dropped at (0, -350), in the order the shows are
        // issued.
        Assert.Equal(new[] { "(0, 0)", "(0, -350)", "(0, 0)", "(0, -350)" }, Regex.Matches(output, @"PanelUnlock\w* .* anchored=(\(.*\))").Select(m => m.Groups[1].Value));
        // Buying the exclusive set unlocks only that set, not the plain lens set.
        Assert.Contains("isunlockLense=False isunlockLenseExclusive=True", output);
    }

    [Fact]
    public void BothSlidersWrongThenRight_WinIntoTheSurgery()
    {
        // Moves the slider through values 0 to 4 and shows the mark for each value right after
        // setting it.
        string Sweep(string slider) => string.Concat(Enumerable.Range(0, 5).Select(v => $"slider {slider} {v};show {slider}Mark{v};"));
        var output = HostRun.Play("wait 3;press BtnCyberLens;wait 6;" + Sweep("SliderBlur") + Sweep("SliderColor") + "wait 8");
        var marks = Regex.Matches(output, @"Image enabled=True sprite=null color=(RGBA\(.*\))").Select(m => m.Groups[1].Value).ToList();
        // The first five marks belong to the blur slider and the next five to the colour slider.
        foreach (var slider in new[] { marks.Take(5).ToList(), marks.Skip(5).ToList() })
        {
            // For each slider, value 0 is red and exactly one of the five marks is green.
            Assert.Equal("RGBA(1.000, 0.000, 0.000, 1.000)", slider[0]);
            Assert.Single(slider, "RGBA(0.000, 1.000, 0.000, 1.000)");
        }
        // Two of these sounds are expected, one for each slider.
        Assert.Equal(2, Count(output, @"\[sound\] Vubor lypu"));
        Assert.Contains("[sound] hp-46", output);
        Assert.Contains("[sound] Yspeshno vupolneno", output);
        Assert.Contains("[scene] OculistCabinet loaded", output);
    }

    [Fact]
    public void ColourButtonsTintTheBackground()
    {
        var output = HostRun.Play("wait 3;press BtnCyberLens;wait 2;press BtnRed;show BackgroundLeft;press BtnBlack;show BackgroundRight");
        Assert.Contains("color=RGBA(1.000, 0.000, 0.000, 0.600)", output);
        Assert.Contains("color=RGBA(0.000, 0.000, 0.000, 0.600)", output);
    }

    [Fact]
    public void PauseSlidesThePanelInAndOutAndLeadsBackToTheMenu()
    {
        var output = HostRun.Play("wait 3;press BtnChooseLens;wait 2;show PanelPause;press BtnPause;wait 1;show PanelPause;"
            + "press BtnResume;wait 1;show PanelPause;press BtnPause;wait 1;press BtnMainMenu;wait 3;scene");
        var panel = output.Split('\n').Where(l => l.StartsWith("[host] PanelPause")).ToList();
        // Pausing changes the panel's printed line, and resuming restores the first line exactly.
        Assert.NotEqual(panel[0], panel[1]);
        Assert.Equal(panel[0], panel[2]);
        Assert.Contains("[host] scene MainMenu", output);
    }
}

/// <summary>The bought cyber lens: only test code can make the store report a purchase, so this plays in-process,
/// in the game the InProcess collection boots once (its statics are shared, its tests run one at a time).</summary>
[Collection("InProcess")]
public class LensesInProcessTests(Booted game)
{
    /// <summary>
    /// The search includes inactive objects but takes only a button that is active in the
    /// hierarchy. First throws if no button matches.
    /// </summary>
    static void Press(string name) =>
        UnityEngine.Object.FindObjectsOfType<Button>(true).First(b => b.name == name && b.gameObject.activeInHierarchy).onClick.Invoke();

    /// <summary>Mouse down and up on an object, through the main camera as the host's click does.</summary>
    static void Click(GameObject g)
    {
        var cam = Camera.main;
        // The offset from the camera is scaled by the orthographic half-height h vertically and by
        // h times aspect horizontally, giving -1 to 1. That range is then mapped to pixels, so an
        // object at the camera's centre lands at half the width and half the height.
        Vector3 p = g.transform.position - cam.transform.position;
        float h = cam.orthographicSize;
        EngineHost.SetMouse(new Vector3((p.x / (h * cam.aspect) + 1) / 2 * cam.pixelWidth, (p.y / h + 1) / 2 * cam.pixelHeight, 0));
        EngineHost.SetMouseButton(0, true);
        // One step sees the button held, and the release is left for the next step.
        EngineHost.Step();
        EngineHost.SetMouseButton(0, false);
    }

    [Fact]
    public void BoughtCyberLensCanBeTheRightOneAndLeadsToTheCyberneticEye()
    {
        string data = EngineHost.DataPath;
        // A fresh data folder keeps the bought lens out of other runs. The old path is restored in
        // finally.
        EngineHost.DataPath = HostRun.NewDataFolder();
        try
        {
            // A fixed seed makes the sequence of requested items repeat from run to run.
            UnityEngine.Random.InitState(1);
            game.Do(() => SceneLoader.Instance.SwitchToScene(Scenes.MainMenu), 3);
            game.Bought("cyberlens");
            Assert.Equal(1, PlayerPrefs.GetInt("CyberLens"));
            // Up to 30 visits are made, leaving through the pause menu each time the requested
            // item is not the cyber lens.
            for (int i = 0; i < 30; i++)
            {
                game.Do(() => Press("BtnChooseLens"), 3);
                if (GlassController.instance.nameGlass == "LenseCyber") break;
                game.Do(() => { Press("BtnPause"); Press("BtnMainMenu"); }, 3);
            }
            Assert.Equal("LenseCyber", GlassController.instance.nameGlass);
            // glass[^1] is the last item in the controller's list. Clicking it must give the win
            // sound without any take-off sound.
            var log = game.Do(() => Click(GlassController.instance.glass[^1]), 4);
            Assert.Contains("[sound] hp-44", log);
            Assert.DoesNotMatch(@"\[sound\] hp-2[45]", log);
            Assert.Contains("[scene] CyberneticEye loaded", log);
            var eye = CyberneticEyeController.instance;
            // The eye starts at the first blur value and with the colour cyan.
            Assert.Equal((int)eye.listBlurValue[0], eye.blur.iterations);
            Assert.Equal(Color.cyan, eye.color.ColorRGB);
            // Returning to the main menu leaves the shared game there for the next test in the
            // collection.
            game.Do(() => SceneLoader.Instance.SwitchToScene(Scenes.MainMenu), 3);
        }
        finally
        {
            EngineHost.DataPath = data;
        }
    }
}
