/*
 * Pause screen for the cabinet scene. Pausing stops scaled time and audio streams and brings the
 * pause panel down; resuming restores both. Unlike UICheckEyesPause, it does not set
 * UIController.instance.isPause.
 */
using UnityEngine;
using DG.Tweening;

public class UIPauseOculistCabinet : MonoBehaviour
{

    public RectTransform btnPause;
    public RectTransform panelPause;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BtnPause()
    {
        Time.timeScale = 0;
        AudioController.PauseStreams(true);
        // The button slides from x -45 to 45 and the panel from y 45 to -45 over a quarter second
        // of unscaled time.
        UIController.instance.Move(btnPause, new Vector2(45f, -45f), 0.25f);
        UIController.instance.Move(panelPause, new Vector2(0f, -45f), 0.25f);
    }

    public void BtnResume()
    {
        Time.timeScale = 1;
        AudioController.PauseStreams(false);
        UIController.instance.Move(btnPause, new Vector2(-45f, -45f), 0.25f);
        UIController.instance.Move(panelPause, new Vector2(0f, 45f), 0.25f);
    }

    public void BtnMainMenu()
    {
        UIController.instance.BackToMainMenu();
    }
}
