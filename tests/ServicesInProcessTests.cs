/*
 * Boots the game once per test process through EngineHost and shares it with every class in the
 * "InProcess" collection, so these tests can call game objects directly. Booted sends each printed
 * host line into Lines, registers every Host type whose name ends in "Builder" as a scene, loads
 * InitScene and runs four seconds of engine time. Do is the step every test uses: it clears Lines,
 * runs an action, advances the engine and returns only what was printed meanwhile. Game state
 * changed by one test stays visible to the tests that follow.
 */
using System.Globalization;
using System.Reflection;
using OnePF;
using RateMePlugin;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests;

/// <summary>The game booted once in this process (statics are shared): InitScene, then MainMenu.</summary>
public class Booted
{
    /// <summary>
    /// Filled through EngineHost.Output and emptied by Do before each action, so it holds only the
    /// latest step's lines.
    /// </summary>
    public readonly List<string> Lines = new();

    public Booted()
    {
        // Threads created after this format numbers with the invariant culture, whatever the
        // machine's culture is.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        EngineHost.DataPath = HostRun.NewDataFolder();
        EngineHost.Output = Lines.Add;
        // [..^7] drops the seven letters of "Builder", so "MainMenuBuilder" registers as
        // "MainMenu". Binding to Action needs each Build to be a static method with no parameters.
        foreach (var t in Assembly.Load("Host").GetTypes().Where(t => t.Name.EndsWith("Builder")))
            EngineHost.RegisterScene(t.Name[..^7], t.GetMethod("Build").CreateDelegate<Action>());
        SceneManager.LoadScene("InitScene");
        EngineHost.Run(4);
    }

    /// <summary>
    /// Returns the joined lines for the action and the following seconds of engine time, 0.1 by
    /// default.
    /// </summary>
    public string Do(Action action, float seconds = 0.1f)
    {
        Lines.Clear();
        action();
        EngineHost.Run(seconds);
        return string.Join("\n", Lines);
    }

    /// <summary>The store reporting a purchase made, which the store stand-in never does: its event raised from here.</summary>
    public void Bought(string sku)
    {
        // The Purchase constructor taking the sku is non-public, so it is reached through
        // reflection.
        var purchase = (Purchase)Activator.CreateInstance(typeof(Purchase), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { sku }, null);
        // Reads the static delegate field behind the event. When nothing has subscribed the field
        // is null and the call below throws.
        var succeeded = (Action<Purchase>)typeof(OpenIABEventManager).GetField("purchaseSucceededEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        Do(() => succeeded(purchase));
    }
}

[CollectionDefinition("InProcess")]
public class InProcess : ICollectionFixture<Booted> { }

[Collection("InProcess")]
public class ServicesInProcessTests(Booted game)
{
    /// <summary>
    /// Passing true includes inactive objects. First throws when no component has that name.
    /// </summary>
    static T Find<T>(string name) where T : Component => Object.FindObjectsOfType<T>(true).First(c => c.name == name);

    [Fact]
    public void AdRemovalPurchase_KeepsAdsOffAcrossStarts()
    {
        game.Bought("admob");
        // A separate start in the same data folder sees the purchase only if it was saved.
        string log = HostRun.Play("wait 4;press BtnBlurSymbol;wait 3", EngineHost.DataPath);
        ManagerGoogle.Instance.EnableAdmob();
        Assert.DoesNotContain("[ad]", log);
        Assert.Contains("[scene] BlurSymbol loaded", log);
    }

    [Fact]
    public void RateMe_CloseCountsADismissal()
    {
        // The first request shows the panel. After one close is counted, a second request is
        // refused.
        Assert.True(RateMeModule.Instance.ShowDialogue());
        Find<CloseButton>("CloseButton").OnPointerClick(null);
        Assert.False(RateMeModule.Instance.rate_me_panel.activeInHierarchy);
        Assert.Equal(1, PlayerPrefs.GetInt("RateMeModule:closed"));
        Assert.False(RateMeModule.Instance.ShowDialogue());
    }
}
