/*
 * Plays the game in a separate run through HostRun.Play, using scripts of semicolon-separated
 * commands (wait, press, key, click, show), and checks the ad, analytics, key and rating lines in
 * the printed log. Desktop and Cabinet are each played lazily once and shared by several facts.
 * Other facts pass their own data folder so saved prefs carry between starts, a Firebase config
 * file, or options such as --mobile. InOrder checks that substrings appear in order. Interstitials
 * pulls out the id of each interstitial that was opened.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

public class ServicesTests
{
    /// <summary>
    /// Goes from the main menu into CheckEyes and back: two scene switches.
    /// </summary>
    const string ToCheckEyesAndBack = "wait 4;press BtnPlay;wait 3;press BtnPause;wait 1;press BtnMainMenu;wait 3;";
    /// <summary>
    /// The Up, Down, Up, Down cheat followed by sixteen seconds; the rating facts expect
    /// OculistCabinet to have loaded by then.
    /// </summary>
    const string ToCabinet = "press BtnUp;press BtnDown;press BtnUp;press BtnDown;wait 16;";
    /// <summary>
    /// Ends with "show RateMePanel" so the log states whether the rating panel is active.
    /// </summary>
    const string LeaveCabinet = "press BtnPause;wait 1;press BtnMainMenu;wait 3;show RateMePanel;";

    /// <summary>
    /// Key R restarts CheckEyes and F12 takes a screenshot; three facts read this one log.
    /// </summary>
    static readonly Lazy<string> Desktop = new(() =>
        HostRun.Play("wait 4;press BtnPlay;wait 3;key R;wait 3;key F12;press BtnPause;wait 1;press BtnMainMenu;wait 3"));
    /// <summary>
    /// French is chosen first so the rating text is checked in French; Star5 gives a positive
    /// rating.
    /// </summary>
    static readonly Lazy<string> Cabinet = new(() =>
        HostRun.Play("wait 4;press LangFrench;" + ToCabinet + "click 6.5 1;wait 1;" + LeaveCabinet + "show Text;press Star5;wait 1;show RateMePanel"));

    /// <summary>
    /// Single quotes become double quotes so JSON can be written inline. The temp file is left in
    /// place.
    /// </summary>
    static string Firebase(string json)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, json.Replace('\'', '"'));
        return file;
    }

    /// <summary>
    /// Group 2 is the id with or without the "neatplug " prefix, so "[ad] neatplug interstitial X
    /// opened" yields "X".
    /// </summary>
    static string[] Interstitials(string log) =>
        Regex.Matches(log, @"\[ad\] (neatplug )?interstitial (\S+) opened").Select(m => m.Groups[2].Value).ToArray();

    /// <summary>
    /// Each search resumes where the previous part was found, not after it, so a part repeated in
    /// the list can match the same occurrence.
    /// </summary>
    static void InOrder(string log, params string[] parts)
    {
        int at = 0;
        foreach (string p in parts)
            Assert.True((at = log.IndexOf(p, at)) >= 0, p + " not in order:\n" + log);
    }

    [Fact]
    public void Ads_InterstitialOnEachSwitch_NotFromInitScene_LoadAfterItCloses()
    {
        string log = Desktop.Value;
        // Nothing ad-related may appear before MainMenu has loaded.
        Assert.DoesNotContain("[ad]", log[..log.IndexOf("[scene] MainMenu loaded")]);
        // One interstitial per switch in the Desktop script: into CheckEyes, the restart by R, and
        // back to the menu.
        Assert.Equal(3, Interstitials(log).Length);
        InOrder(log, "[scene] MainMenu loaded", "neatplug interstitial ca-app-pub-3940256099942544/4411468910 opened",
            "closed", "[scene] CheckEyes loaded");
        // The desktop run shows no banner; the banner fact needs --mobile.
        Assert.DoesNotContain("banner", log);
    }

    [Fact]
    public void Analytics_ScreensStartCloseAndCustomEvents_ReachBothServices()
    {
        // Each event must reach google first and then firebase, in this order through the run.
        InOrder(Desktop.Value, "google event StartApplication / StartApplication /  / 0", "firebase StartApplication",
            "google screen CheckEyes", "firebase select_content content_type=CheckEyes item_category=GameMode",
            "google event Custom / NeatPlug interstitial shown", "firebase C_NeatPlug interstitial shown",
            "google event CloseApplication", "firebase CloseApplication");
    }

    [Fact]
    public void Keys_F12TakesAScreenshot_RRestartsCheckEyes()
    {
        // CheckEyes loads twice: once from BtnPlay and once from the R restart.
        Assert.Equal(2, Regex.Matches(Desktop.Value, @"\[scene\] CheckEyes loaded").Count);
        Assert.Contains("[screenshot] Sccreenshot_", Desktop.Value);
    }

    [Fact]
    public void Ads_SmallBannerAndItsBackdropFollowSceneLists_OnMobile_NeitherWithAdsOff()
    {
        const string ToCheckEyesAndBackShowingTheBackdrop = "wait 4;press BtnPlay;wait 3;show Plashka;press BtnPause;wait 1;press BtnMainMenu;wait 3;show Plashka";
        string log = HostRun.Play(ToCheckEyesAndBackShowingTheBackdrop, options: "--mobile");
        string banner = "[ad] neatplug banner ca-app-pub-3940256099942544/6300978111";
        // No banner may appear before MainMenu loads, even though the menu shows one afterwards.
        Assert.DoesNotContain(banner, log[..log.IndexOf("[scene] MainMenu loaded")]);
        InOrder(log, "[scene] MainMenu loaded", banner + " shown 320x50 Bottom_Centered", "[log] Size banner  = (320.00, 50.00)",
            "[scene] CheckEyes loaded", "[host] Plashka", "Image enabled=True", banner + " hidden", "[scene] MainMenu loaded",
            "[host] Plashka", "Image enabled=False");

        string data = HostRun.NewDataFolder();
        // The prefs are preset with ads disabled before the start, using the game's own JSON prefs
        // format.
        File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), "{\"ManagerGoogle:admob_disabled\":\"i1\"}");
        log = HostRun.Play(ToCheckEyesAndBackShowingTheBackdrop, data, "--mobile");
        Assert.DoesNotContain(banner, log);
        Assert.DoesNotContain("Image enabled=True", log);
    }

    [Fact]
    public void Ads_RemoteOrderAndDatabaseHomeIds_ReplaceTheSaved()
    {
        string data = HostRun.NewDataFolder();
        // The remote order puts HomeAds before NeatPlug, and the home interstitial ids come from
        // the database entry.
        string Ids(string ids) => "{'remote_config':{'PROVIDERS_ORDER':'HomeAds,NeatPlug'},'databases':{'https://home-ads-db.example/':{'HOME_ADS':{'HOMEADS_INTERSTITIAL_ID':" + ids + "}}}}";
        string log = HostRun.Play(ToCheckEyesAndBack, data, firebase: Firebase(Ids(
            "{'a':{'bundle':'com.other.game','value':'ca-app-pub-1/one'},'b':{'bundle':'com.Company.ProductName','value':'own'}}")));
        // Of the two entries, only the one whose bundle differs from the game's own is used, so
        // both switches open "ca-app-pub-1/one" and "own" never appears.
        Assert.Equal(new[] { "ca-app-pub-1/one", "ca-app-pub-1/one" }, Interstitials(log));
        // On a second start with an array of ids, the new id replaces the one saved by the first
        // run.
        log = HostRun.Play("wait 4;press BtnBlurSymbol;wait 3", data, firebase: Firebase(Ids("[{'bundle':'x','value':'ca-app-pub-1/two'}]")));
        InOrder(log, "[ad] interstitial ca-app-pub-1/two opened", "closed", "[scene] BlurSymbol loaded");
    }

    [Fact]
    public void Ads_ProviderOrder_SkipsRepeatsAndUnknownNames_HomeAdsEveryInterval()
    {
        // The order repeats GoogleAds and names UnityAds, and the home interval is 2.
        string log = HostRun.Play(ToCheckEyesAndBack + "press BtnPlay;wait 3", firebase: Firebase("{'remote_config':{" +
            "'PROVIDERS_ORDER':'GoogleAds,GoogleAds,UnityAds,NeatPlug,HomeAds','GOOGLEADS_INTERSTITIAL_ID':'ca-app-pub-2/google','HOME_INTERSTITIAL_INTERVAL':'2'}}"));
        // Repeats and unknown names are skipped. With interval 2 the second of the three switches
        // goes to HomeAds, which the analytics line below confirms.
        Assert.Equal(new[] { "ca-app-pub-2/google", "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_UNIT_ID", "ca-app-pub-2/google" }, Interstitials(log));
        Assert.Contains("[analytics] firebase C_HomeAds interstitial shown", log);
    }

    [Fact]
    public void RateMe_ShownLeavingTheSurgery_InTheLanguage_PositiveStarRatesAtOnce()
    {
        string log = Cabinet.Value;
        // Only the log after the last OculistCabinet load is checked; leaving it shows the rating
        // panel instead of an interstitial.
        string left = log[log.LastIndexOf("[scene] OculistCabinet loaded")..];
        Assert.Empty(Interstitials(left));
        InOrder(left, "RateMePanel active=True", "text=\"Si vous aimez jouer avec moi",
            "[url] market://details?id=com.Company.ProductName", "RateMePanel active=False");
    }

    [Fact]
    public void RateMe_WaitsAMinute_AndStopsAfterTwoNegatives_AcrossStarts()
    {
        // A negative rating is two stars followed by RateButton.
        string data = HostRun.NewDataFolder(), negative = "press Star2;press RateButton;wait 1;";
        string log = HostRun.Play("wait 4;" + ToCabinet + LeaveCabinet + negative + ToCabinet + LeaveCabinet, data);
        // First start: the panel appears, a negative rating is given, and on the second visit
        // within a minute an interstitial shows instead of the panel.
        InOrder(log, "RateMePanel active=True", "[scene] OculistCabinet loaded", "neatplug interstitial", "RateMePanel active=False");
        // Second start in the same folder: the panel appears again and takes the second negative
        // rating.
        InOrder(HostRun.Play("wait 4;" + ToCabinet + LeaveCabinet + negative, data), "RateMePanel active=True");
        log = HostRun.Play("wait 4;" + ToCabinet + LeaveCabinet, data);
        // Third start: after two negatives the panel stays hidden and an interstitial shows.
        InOrder(log, "[scene] OculistCabinet loaded", "neatplug interstitial", "RateMePanel active=False");
    }
}
