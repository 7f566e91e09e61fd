/*
 * Main menu buttons. A settings toggle slides the difficulty buttons, settings, language and promo
 * panels between two layouts. The other buttons set DifficultyController.instance.difficulty,
 * write BufferManager values for the next scene and load it. The difficulty buttons send the very
 * first start to the cabinet with a cat patient and later starts to the waiting room, and log the
 * chosen level.
 */
using UnityEngine;
using DG.Tweening;
using FenveFen;

public class UIMainMenu : MonoBehaviour
{
    public RectTransform panelSettings;

    public RectTransform btnDifficulty2, btnDifficulty5;
    public RectTransform btnPause;
    public RectTransform panelLang;
    public RectTransform panelPromo;

    /// <summary>
    /// True while the menu shows its default layout; each BtnPause call swaps the layout and flips
    /// this flag.
    /// </summary>
    private bool isSettings = true;

    // Use this for initialization
    void Start()
    {
        AudioController.PlaySound("hp-1");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BtnPause()
    {
        if (isSettings)
        {
            // First press: the difficulty buttons drop from y 25 to -250, settings slides from x
            // -700 to 0, language from x -75 to 75, and promo from x 50 out to -300.
            UIController.instance.Move(btnDifficulty2, new Vector2(-150, -250), 0.25f);
            UIController.instance.Move(btnDifficulty5, new Vector2(150, -250), 0.25f);
            UIController.instance.Move(panelSettings, new Vector2(0, -75), 0.25f);
            UIController.instance.Move(panelLang, new Vector2(75, -200), 0.25f);
            UIController.instance.Move(panelPromo, new Vector2(-300, 50), 0.25f);
            isSettings = false;
        }
        else
        {
            UIController.instance.Move(btnDifficulty2, new Vector2(-150, 25), 0.25f);
            UIController.instance.Move(btnDifficulty5, new Vector2(150, 25), 0.25f);
            UIController.instance.Move(panelSettings, new Vector2(-700, -75), 0.25f);
            UIController.instance.Move(panelLang, new Vector2(-75, -200), 0.25f);
            UIController.instance.Move(panelPromo, new Vector2(50, 50), 0.25f);
            isSettings = true;
        }
    }

    public void Difficulty2()
    {  
        // The FirstStartGame key marks that a game has started; it is absent on first launch and
        // again after ClearSave.
        if (!PlayerPrefs.HasKey("FirstStartGame"))
        {
            PlayerPrefs.SetInt("FirstStartGame", 1);
            BufferManager.SetVar(BufferManager.Vars.PatientType, "Cat");
            SceneLoader.Instance.SwitchToScene(Scenes.Cabinet);
        }
        else
        {
            SceneLoader.Instance.SwitchToScene(Scenes.WaitingRoom);
        };
        SceneLoader.Instance.SwitchToScene(Scenes.WaitingRoom);
        // Difficulty 1 here and 2 in Difficulty5 are how the two levels are told apart.
        DifficultyController.instance.difficulty = 1;
        AnalyticsManager.LogEvent(AnalyticsEvents.Custom, "Difficulty level - 2+");
    }

    public void Difficulty5()
    {
        if (!PlayerPrefs.HasKey("FirstStartGame"))
        {
            PlayerPrefs.SetInt("FirstStartGame", 1);
            BufferManager.SetVar(BufferManager.Vars.PatientType, "Cat");
            SceneLoader.Instance.SwitchToScene(Scenes.Cabinet);
        }
        else
        {
            SceneLoader.Instance.SwitchToScene(Scenes.WaitingRoom);
        }
        DifficultyController.instance.difficulty = 2;
        AnalyticsManager.LogEvent(AnalyticsEvents.Custom, "Difficulty level - 5+");
    }

    public void btnEyesTest()
    {
        DifficultyController.instance.difficulty = 1;
        SceneLoader.Instance.SwitchToScene(Scenes.CheckEyes);
    }
    public void btnDripEye()
    {
        DifficultyController.instance.difficulty = 1;
        SceneLoader.Instance.SwitchToScene(Scenes.EyesDilator);
    }
    public void btnChooseLens()
    {
        DifficultyController.instance.difficulty = 1;
        BufferManager.SetVar(BufferManager.Vars.PatientType, "Dog");
        SceneLoader.Instance.SwitchToScene(Scenes.ChooiceContactLenses);
    }
    public void btnDaltonism()
    {
        DifficultyController.instance.difficulty = 1;
        BufferManager.SetVar(BufferManager.Vars.CabinetState, "Start");
        SceneLoader.Instance.SwitchToScene(Scenes.Daltonism);
    }
    public void CyberLens()
    {
        DifficultyController.instance.difficulty = 1;
        SceneLoader.Instance.SwitchToScene(Scenes.CyberneticEye);
    }
    public void BlurSymbol()
    {
        // Unlike the other scene buttons, this one leaves difficulty at its previous value.
        SceneLoader.Instance.SwitchToScene(Scenes.BlurSymbol);
    }

    public void ClearSave()
    {
        // Removes every PlayerPrefs key, including FirstStartGame and the lens unlock flags, so
        // the next difficulty choice acts as a first start.
        PlayerPrefs.DeleteAll();
    }
}
