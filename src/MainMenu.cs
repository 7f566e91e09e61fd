/*
 * Main menu: Start plays an intro clip, the play button loads the eye-check scene, and the pause
 * button toggles the layout by tweening three UI elements over one second.
 */
using UnityEngine;
using FenveFen;
using DG.Tweening;

public class MainMenu : MonoBehaviour
{
    public RectTransform panelSettings;
    public RectTransform btnPlay;
    public RectTransform btnPause;
    public RectTransform panelLang;

    /// <summary>
    /// True while the menu shows its starting layout, and flipped on each BtnPause call.
    /// </summary>
    bool isSettings = true;

    // Start is called before the first frame update
    void Start()
    {
        AudioController.PlaySound("hp-1");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BtnPlay()
    {
        SceneLoader.Instance.SwitchToScene(Scenes.CheckEyes,
                SceneLoader.TransitionMethod.Default);

    }

    public void BtnPause()
    {
        if (isSettings == true)
        {
            // For example, the first press drops the play button to y -550 and slides the settings
            // panel to x 340. The second press returns the play button to the origin and sends the
            // panel to x -340.
            btnPlay.DOAnchorPos(new Vector2(0, -550), 1.0f, false);
            panelSettings.DOAnchorPos(new Vector2(340, -75), 1.0f, false);
            panelLang.DOAnchorPos(new Vector2(75, -200), 1.0f, false);
            isSettings = false;
        }
        else
        {
            btnPlay.DOAnchorPos(new Vector2(0, 0), 1.0f, false);
            panelSettings.DOAnchorPos(new Vector2(-340, -75), 1.0f, false);
            panelLang.DOAnchorPos(new Vector2(-75, -200), 1.0f, false);
            isSettings = true;
        }
    }
}
