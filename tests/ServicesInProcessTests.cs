using System.Globalization;
using System.Reflection;
using FenveFen;
using OnePF;
using RateMePlugin;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests;

/// <summary>The game booted once in this process (statics are shared): InitScene, then MainMenu.</summary>
public class Booted
{
    public readonly List<string> Lines = new();

    public Booted()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        EngineHost.DataPath = HostRun.NewDataFolder();
        EngineHost.Output = Lines.Add;
        foreach (var t in Assembly.Load("Host").GetTypes().Where(t => t.Name.EndsWith("Builder")))
            EngineHost.RegisterScene(t.Name[..^7], t.GetMethod("Build").CreateDelegate<Action>());
        SceneManager.LoadScene("InitScene");
        EngineHost.Run(4);
    }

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
    static T Find<T>(string name) where T : Component => Object.FindObjectsOfType<T>(true).First(c => c.name == name);

    [Fact]
    public void Store_GrantsOnlyOnPurchaseEvent_AndAdsStayOffAcrossStarts()
    {
        game.Do(() => BillingManager.Instance.Purchase(BillingManager.Products.SKU_CYBER_LENS));
        Assert.Contains("[store] purchase cyberlens: not paid", game.Do(() => BillingManager.Instance.Purchase(BillingManager.Products.SKU_CYBER_LENS)));
        Assert.Equal(0, PlayerPrefs.GetInt("CyberLens"));
        game.Do(() => OpenIABEventManager.OnPurchaseSucceeded(new Purchase("cyberlens")));
        Assert.Equal(1, PlayerPrefs.GetInt("CyberLens"));
        game.Do(() => OpenIABEventManager.OnPurchaseSucceeded(new Purchase("admob")));
        string log = HostRun.Play("wait 4;press BtnBlurSymbol;wait 3", EngineHost.DataPath);
        ManagerGoogle.Instance.EnableAdmob();
        Assert.DoesNotContain("[ad]", log);
        Assert.Contains("[scene] BlurSymbol loaded", log);
    }

    [Fact]
    public void RateMe_CloseCountsADismissal()
    {
        Assert.True(RateMeModule.Instance.ShowDialogue());
        Find<CloseButton>("CloseButton").OnPointerClick(null);
        Assert.False(RateMeModule.Instance.rate_me_panel.activeInHierarchy);
        Assert.Equal(1, PlayerPrefs.GetInt("RateMeModule:closed"));
        Assert.False(RateMeModule.Instance.ShowDialogue());
    }

    [Fact]
    public void Plashka_IsSizedFromTheAdMobBanner()
    {
        EngineHost.MobilePlatform = true;
        Plashka_Controller.Instance.Get_Size_Banner();
        EngineHost.MobilePlatform = false;
        var plate = Find<Image>("Plashka");
        Assert.Equal(1.1f, plate.transform.localScale.x, 4);
        Assert.Equal(1.1f, plate.transform.localScale.y, 4);
        Plashka_Controller.Instance.Show_Plashka(true);
        Assert.True(plate.enabled);
    }

    [Fact]
    public void Alignment_FollowsCameraEdges_AspectOffsets_AndBlurSize()
    {
        var cam = Camera.main;
        var go = new GameObject("Napkin");
        go.AddComponent<SpriteRenderer>().sprite = new Sprite("napkin", 2, 2);
        var napkin = go.AddComponent<GR_Alignment>();
        (napkin.hAlign, napkin.vAlign) = (GR_Alignment.hAlignment.right, GR_Alignment.vAlignment.top);
        var aspects = go.AddComponent<CameraAspectBehaviour>();
        aspects.AddNapkin(napkin, true);
        aspects.rightOffsets4t3 = new Vector2(-0.5f, 0);
        EngineHost.SetScreen(1024, 768);
        aspects.AspectReposition();
        napkin.SetAlignment();
        var half = go.GetComponent<SpriteRenderer>().bounds.extents;
        Assert.Equal(Aspects.iPad, aspects.GetAspect());
        Assert.Equal(cam.transform.position.x + cam.orthographicSize * 4 / 3 - half.x - 0.5f, go.transform.position.x, 3);
        Assert.Equal(0.9f, go.transform.localScale.x);
        EngineHost.SetScreen(1920, 1080);

        float size = cam.orthographicSize;
        var blur = new GameObject("Blur");
        blur.SetActive(false);
        var b = blur.AddComponent<BackroundBlurController>();
        (b.blurFullHD, b.blur4_3, b.aspectSizeFullHD) = (go, new GameObject("Blur43"), 4.5f);
        blur.SetActive(true);
        Assert.Equal((4.5f, false), (cam.orthographicSize, b.blur4_3.activeInHierarchy));
        cam.orthographicSize = size;
        Object.Destroy(go);
        Object.Destroy(blur);
        Object.Destroy(b.blur4_3);
    }

    [Fact]
    public void MouseDrag_TouchBlocker_MoveTargetDemo()
    {
        var cam = Camera.main;
        var ice = new GameObject("Ice");
        ice.transform.position = cam.ScreenToWorldPoint(new Vector3(960, 540));
        ice.AddComponent<BoxCollider2D>();
        ice.AddComponent<MouseDrag>();
        EngineHost.SetMouse(new Vector3(960, 540));
        game.Do(() => EngineHost.SetMouseButton(0, true));
        EngineHost.SetMouse(new Vector3(1200, 600));
        EngineHost.Run(1);
        Assert.True(MouseDrag.isDrag && !MouseDrag.isCardio);
        Assert.Equal(cam.ScreenToWorldPoint(new Vector3(1020, 600)), ice.transform.position);
        game.Do(() => EngineHost.SetMouseButton(0, false));
        Assert.True(!MouseDrag.isDrag && MouseDrag.isCardio);

        Assert.True(ice.AddComponent<TouchBlocker>().OnTouchDown(Vector2.zero));

        var target = new GameObject("Target").AddComponent<MoveTargetDemo>().transform;
        EngineHost.Run(3.7f);
        Assert.Equal(12, target.position.z, 0);
        Object.Destroy(ice);
        Object.Destroy(target.gameObject);
    }

    [Fact]
    public void Escape_SwitchesBackToTheScenesTarget()
    {
        new GameObject("Back").AddComponent<SwitchBackToScene>().target_scene = Scenes.DripEyes;
        Assert.Contains("[scene] DripEyes loaded", game.Do(() => EngineHost.SetKey(KeyCode.Escape, true), 3));
        EngineHost.SetKey(KeyCode.Escape, false);
        game.Do(() => SceneLoader.Instance.SwitchToScene(Scenes.MainMenu), 3);
    }

    [Fact]
    public void NativeBanner_FollowsItsSceneList_OnMobile_AvailabilityRecorded()
    {
        EngineHost.MobilePlatform = true;
        SceneLoaderSettings.native_allowed.Add(Scenes.BlurSymbol);
        string native = "[ad] banner ca-app-pub-3940256099942544/2247696110 ";
        Assert.Contains(native + "shown 320x80", game.Do(() => SceneLoader.Instance.SwitchToScene(Scenes.BlurSymbol), 3));
        var ads = AdEventsListener.Instance;
        Assert.True(ads.GetAdReady(AdEventsListener.EventSource.Native)["HomeAds"] && ads.GetSrcReady(AdEventsListener.EventSource.Interstitial));
        SceneLoaderSettings.native_allowed.Clear();
        Assert.Contains(native + "hidden", game.Do(() => SceneLoader.Instance.SwitchToScene(Scenes.MainMenu), 3));
        EngineHost.MobilePlatform = false;
    }

    [Fact]
    public void DelayedCall_WeightedRandom_ArrayExt()
    {
        int called = 0;
        DelayedCallHandler.Instance.DelayedCall(() => called++, 0.5f);
        EngineHost.Run(0.45f);
        game.Do(() => Assert.Equal(0, called));
        Assert.Equal(1, called);

        Assert.Equal(new[] { 0.25f, 0.5f, 1f }, WeightedRandom.CalcLookups(new[] { 1f, 1f, 2f }));
        UnityEngine.Random.InitState(3);
        var counts = new int[4];
        for (int i = 0; i < 4000; i++) counts[WeightedRandom.RandomW(new[] { 1f, 0f, 1f, 2f })]++;
        Assert.Equal(0, counts[1]);
        Assert.InRange(counts[0], 900, 1100);
        Assert.InRange(counts[3], 1800, 2200);

        int[] Ext(string name, int[] a, object v, object[] args = null)
        {
            typeof(WeightedRandom).Assembly.GetType("ProGroups.ArrayExt").GetMethods().First(m => m.Name == name && m.GetParameters()[1].ParameterType.IsArray == v is int[])
                .MakeGenericMethod(typeof(int)).Invoke(null, args = new[] { a, v });
            return (int[])args[0];
        }
        int[] one = { 1 };
        Assert.Equal(new[] { 1, 2 }, Ext("Add", one, 2));
        Assert.Equal(new[] { 1 }, one);
        Assert.Equal(new[] { 2, 3 }, Ext("Remove", new[] { 1, 2, 1, 3 }, 1));
        Assert.Equal(new[] { 2 }, Ext("Remove", new[] { 1, 2, 3 }, new[] { 3, 1 }));
        Assert.Equal(new[] { 1, 3 }, Ext("RemoveAt", new[] { 1, 2, 3 }, 1));
    }
}
