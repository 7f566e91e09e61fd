/*
 * Controls the pause, resume, main menu and skip buttons by sliding them with DOTween tweens.
 * Pausing sets Time.timeScale to 0 and pauses audio streams; the button tweens use
 * SetUpdate(true), so they still move while time is stopped. Awake records the starting positions
 * of the pause and skip buttons so that resuming can put them back.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using FenveFen;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIController2 : MonoBehaviour
{
    public RectTransform PauseButton;
    public RectTransform ResumeButton;
    public RectTransform MainMenuButton;
    public RectTransform SkipButton, btnSkip;
    public bool IsPause, alighnPause;
    public static UIController2 Instance;
    /// <summary>
    /// The buttons' starting anchored positions, read in Awake before any tween moves them.
    /// </summary>
    Vector3 SettingsPos, SkipBtnPos;

    void Awake()
    {
        SettingsPos = PauseButton.GetComponent<RectTransform>().anchoredPosition;
        if(SkipButton != null)
            SkipBtnPos = SkipButton.GetComponent<RectTransform>().anchoredPosition;
        Instance = this;
    }

    void Start()
    {
        isPause = false;
        StartCoroutine(IBtnSkipShow());
        
        // On the iPad aspect with alighnPause set, moves the pause button to y = -100 and keeps
        // that as its home position.
        if (CameraAspectBehaviour.Instance && CameraAspectBehaviour.Instance.GetAspect() == Aspects.iPad && alighnPause)
        {
            SettingsPos.Set(SettingsPos.x, -100f, SettingsPos.z);
            PauseButton.anchoredPosition = SettingsPos;
        }

        // Restores normal time at the start of each scene.
        Time.timeScale = 1;
    }
    void Update()
    {
    }
    public bool isPause;
    public void BtnPause()
    {
        isPause = true;
        Time.timeScale = 0;
        AudioController.PauseStreams(true);
        if (SkipButton != null)
            SkipButton.DOAnchorPos(new Vector2(-(SettingsPos.x + SettingsPos.x), SkipBtnPos.y), .5f).SetUpdate(true);
        ResumeButton.DOAnchorPos(new Vector2(100, 0), .5f).SetUpdate(true).SetEase(Ease.OutBack);
        MainMenuButton.DOAnchorPos(new Vector2(-100, 0), .5f).SetUpdate(true).SetEase(Ease.OutBack);
        PauseButton.DOAnchorPos(new Vector2(-(SettingsPos.x + SettingsPos.x), SettingsPos.y), .5f).SetUpdate(true);
        IsPause = true;
    }
    public void BtnResume()
    {
        // isPause stays true for 0.3 s after resuming, while IsPause clears at once.
        DOVirtual.DelayedCall(0.3f, () => { isPause = false; });
        Time.timeScale = 1;
        AudioController.PauseStreams(false);
        if (SkipButton != null)
            SkipButton.DOAnchorPos(SkipBtnPos, .5f).SetUpdate(true);
        ResumeButton.DOAnchorPos(new Vector2(470, 0), .5f).SetUpdate(true);
        MainMenuButton.DOAnchorPos(new Vector2(-470, 0), .5f).SetUpdate(true);
        PauseButton.DOAnchorPos(SettingsPos, .5f).SetUpdate(true);
        IsPause = false;
    }
    /// <summary>
    /// WaitForSeconds uses scaled time, so this 3 s wait does not advance while the game is paused.
    /// </summary>
    IEnumerator IBtnSkipShow()
    {
        yield return new WaitForSeconds(3);
        btnSkip.DOAnchorPos(new Vector2(-50, 0), 0.5f);
    }
    public void BtnRestart()
    {
        Time.timeScale = 1;
    }
    public void BtnMainMenu()
    {
        Time.timeScale = 1;
        SceneLoader.Instance.SwitchToScene(Scenes.MainMenu);
    }
    public void BtnSkip()
    {
        // Skip goes straight to the OculistCabinet scene.
        SceneLoader.Instance.SwitchToScene(Scenes.OculistCabinet);
    }
    void IsPauseFalse()
    {
        isPause = false;
    }
}
