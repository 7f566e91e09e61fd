using System.Reflection;
using FenveFen;
using OnePF;
using RateMePlugin;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests;

/// <summary>The game booted once in this process (its statics are shared): InitScene, then MainMenu.</summary>
public class Booted
{
    public readonly List<string> Lines = new();

    public Booted()
    {
        EngineHost.DataPath = HostRun.NewDataFolder();
        EngineHost.Output = Lines.Add;
        foreach (var t in Assembly.Load("Host").GetTypes().Where(t => t.Name.EndsWith("Builder")))
            EngineHost.RegisterScene(t.Name[..^7], t.GetMethod("Build").CreateDelegate<Action>());
        SceneManager.LoadScene("InitScene");
        EngineHost.Run(4);
    }

    /// <summary>Runs the action and then the frames; returns what was printed meanwhile.</summary>
    public string Do(Action action, float seconds = 0.1f)
    {
        Lines.Clear();
        action();
        EngineHost.Run(seconds);
        return string.Join("\n", Lines);
    }
}

[CollectionDefinition("InProcess")]
public class InProcess : ICollectionFixture<Booted> { }

[Collection("InProcess")]
public class ServicesInProcessTests(Booted game)
{
    static T Find<T>(string name) where T : Component => UnityEngine.Object.FindObjectsOfType<T>(true).First(c => c.name == name);

    [Fact]
    public void Store_GrantsOnlyOnPurchaseEvent_AndAdsStayOffAcrossStarts()
    {
        string log = game.Do(() => BillingManager.Instance.Purchase(BillingManager.Products.SKU_CYBER_LENS));
        Assert.Contains("[store] purchase cyberlens: not paid", log);
        Assert.Equal(0, PlayerPrefs.GetInt("CyberLens"));
        game.Do(() => OpenIABEventManager.OnPurchaseSucceeded(new Purchase("cyberlens")));
        Assert.Equal(1, PlayerPrefs.GetInt("CyberLens"));
        game.Do(() => OpenIABEventManager.OnPurchaseSucceeded(new Purchase("admob")));
        log = HostRun.Play("wait 4;press BtnBlurSymbol;wait 3", EngineHost.DataPath);
        Assert.DoesNotContain("[ad]", log);
        Assert.Contains("[scene] BlurSymbol loaded", log);
        ManagerGoogle.Instance.EnableAdmob();
    }

    [Fact]
    public void RateMe_CountsOutcomes_WaitsAMinute_StopsAtTheLimit()
    {
        var panel = RateMeModule.Instance.rate_me_panel;
        void Star(int i) => Find<StarScript>("Star" + i).OnPointerDown(null);
        void Rate() => Find<RateButtonScript>("RateButton").OnPointerClick(null);
        Languages.SetLanguage(Languages.Language.French);
        Assert.True(RateMeModule.Instance.ShowDialogue());
        Assert.True(panel.activeSelf);
        Assert.StartsWith("Si vous aimez", Find<Text>("Text").text);
        Languages.SetLanguage(Languages.Language.English);
        Star(2);
        Assert.True(panel.activeSelf);
        Rate();
        Assert.False(panel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("RateMeModule:negative"));
        Assert.False(RateMeModule.Instance.ShowDialogue());
        EngineHost.Run(59);
        Assert.False(RateMeModule.Instance.ShowDialogue());
        EngineHost.Run(1);
        Assert.True(RateMeModule.Instance.ShowDialogue());
        Find<CloseButton>("CloseButton").OnPointerClick(null);
        Assert.Equal(1, PlayerPrefs.GetInt("RateMeModule:closed"));
        EngineHost.Run(60);
        RateMeModule.Instance.ShowDialogue();
        Star(1);
        Rate();
        EngineHost.Run(60);
        Assert.False(RateMeModule.Instance.ShowDialogue());
        Assert.DoesNotContain("[url]", string.Join("\n", game.Lines));
    }

    [Fact]
    public void SpeedGame_WheelScalesTime_MiddleClickResets()
    {
        var speed = new GameObject("Speed").AddComponent<ManagerSpeedGame>();
        speed.speedValue = 0.5f;
        string log = game.Do(() => EngineHost.SetScroll(1));
        Assert.Equal(1.5f, Time.timeScale);
        Assert.Contains("[gui] Scale tyme: 1.5", log);
        game.Do(() => EngineHost.SetScroll(-1));
        game.Do(() => EngineHost.SetScroll(-1));
        Assert.Equal(0.5f, Time.timeScale);
        log = game.Do(() => EngineHost.SetMouseButton(2, true));
        EngineHost.SetMouseButton(2, false);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("[gui] Scale tyme: 0.5 gone", log);
        UnityEngine.Object.Destroy(speed.gameObject);
    }

    [Fact]
    public void Plashka_IsSizedFromTheAdMobBanner()
    {
        EngineHost.MobilePlatform = true;
        Plashka_Controller.Instance.Get_Size_Banner();
        EngineHost.MobilePlatform = false;
        var plate = Find<Image>("Plashka");
        Assert.Equal(new Vector3(1.1f, 1.1f, 1), plate.transform.localScale);
        Assert.False(plate.enabled);
        Plashka_Controller.Instance.Show_Plashka(true);
        Assert.True(plate.enabled);
        Plashka_Controller.Instance.Show_Plashka(false);
    }

    [Fact]
    public void Alignment_FollowsCameraEdges_AndAspectOffsets()
    {
        var cam = Camera.main.transform.position;
        var go = new GameObject("Napkin");
        go.AddComponent<SpriteRenderer>().sprite = new Sprite("napkin", 2, 2);
        var napkin = go.AddComponent<GR_Alignment>();
        napkin.hAlign = GR_Alignment.hAlignment.right;
        napkin.vAlign = GR_Alignment.vAlignment.top;
        var aspects = new GameObject("Aspects").AddComponent<CameraAspectBehaviour>();
        aspects.AddNapkin(napkin, true);
        aspects.rightOffsets4t3 = new Vector2(-0.5f, 0);
        EngineHost.SetScreen(1024, 768);
        aspects.AspectReposition();
        napkin.SetAlignment();
        float size = Camera.main.orthographicSize;
        Assert.Equal(Aspects.iPad, aspects.GetAspect());
        Assert.Equal(cam.x + size * 4 / 3 - 1 - 0.5f, go.transform.position.x, 3);
        Assert.Equal(cam.y + size - 1, go.transform.position.y, 3);
        Assert.Equal(0.9f, go.transform.localScale.x);
        EngineHost.SetScreen(1920, 1080);
        aspects.AspectReposition();
        Assert.Equal(Aspects.wide, CameraAspectBehaviour.Aspect);
        Assert.Equal(0, napkin.xOffset);

        var blur = new GameObject("Blur");
        blur.SetActive(false);
        var b = blur.AddComponent<BackroundBlurController>();
        (b.blurFullHD, b.blur4_3, b.aspectSizeFullHD) = (new GameObject("HD"), new GameObject("43"), 4.5f);
        blur.SetActive(true);
        Assert.Equal(4.5f, Camera.main.orthographicSize);
        Assert.False(b.blur4_3.activeSelf);
        Camera.main.orthographicSize = size;
        foreach (var o in new[] { go, aspects.gameObject, blur, b.blurFullHD, b.blur4_3 }) UnityEngine.Object.Destroy(o);
    }

    [Fact]
    public void DragTouchAndDemoMover()
    {
        var ice = new GameObject("Ice");
        ice.AddComponent<BoxCollider2D>();
        ice.AddComponent<MouseDrag>();
        var cam = Camera.main;
        Vector3 Screen(float x, float y) => new((x - cam.ScreenToWorldPoint(Vector3.zero).x) / (cam.ScreenToWorldPoint(Vector3.one).x - cam.ScreenToWorldPoint(Vector3.zero).x),
            (y - cam.ScreenToWorldPoint(Vector3.zero).y) / (cam.ScreenToWorldPoint(Vector3.one).y - cam.ScreenToWorldPoint(Vector3.zero).y), 0);
        EngineHost.SetMouse(Screen(0, 0));
        game.Do(() => EngineHost.SetMouseButton(0, true));
        EngineHost.SetMouse(Screen(1, 1));
        EngineHost.Run(1);
        Assert.True(MouseDrag.isDrag);
        Assert.False(MouseDrag.isCardio);
        Assert.Equal(cam.ScreenToWorldPoint(Screen(1, 1) - new Vector3(130, 0)).x, ice.transform.position.x, 3);
        game.Do(() => EngineHost.SetMouseButton(0, false));
        Assert.False(MouseDrag.isDrag);
        Assert.True(MouseDrag.isCardio);

        Assert.True(ice.AddComponent<TouchBlocker>().OnTouchDown(Vector2.zero));
        Assert.False(ice.GetComponent<TouchBlocker>().OnTouchUp(Vector2.zero));

        var target = new GameObject("Target").AddComponent<MoveTargetDemo>().transform;
        EngineHost.Run(3.7f);
        Assert.Equal(12, target.position.z, 0);
        EngineHost.Run(3.7f);
        Assert.Equal(0, target.position.z, 0);
        UnityEngine.Object.Destroy(ice);
        UnityEngine.Object.Destroy(target.gameObject);
    }

    [Fact]
    public void DelayedCall_RunsAfterItsTime()
    {
        bool called = false;
        DelayedCallHandler.Instance.DelayedCall(() => called = true, 0.5f);
        EngineHost.Run(0.45f);
        Assert.False(called);
        EngineHost.Run(0.1f);
        Assert.True(called);
    }

    [Fact]
    public void NativeBanner_FollowsItsSceneList_OnMobile()
    {
        EngineHost.MobilePlatform = true;
        SceneLoaderSettings.native_allowed.Add(Scenes.BlurSymbol);
        string log = game.Do(() => SceneLoader.Instance.SwitchToScene(Scenes.BlurSymbol), 3);
        Assert.Contains("[ad] banner ca-app-pub-3940256099942544/2247696110 shown 320x80", log);
        SceneLoaderSettings.native_allowed.Clear();
        log = game.Do(() => SceneLoader.Instance.SwitchToScene(Scenes.MainMenu), 3);
        Assert.Contains("[ad] banner ca-app-pub-3940256099942544/2247696110 hidden", log);
        EngineHost.MobilePlatform = false;
    }
}
