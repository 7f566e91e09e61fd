/*
 * Pause screen for the cybernetic-eye scene. Pausing freezes scaled time and audio streams and
 * slides the pause panel down into view; resuming slides it back. The menu button goes through
 * UIController, which resets time scale before loading the menu.
 */
using UnityEngine;
using DG.Tweening;

public class UIPauseCybernetic : MonoBehaviour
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
        // The button moves from x -30 to 30 and the panel from y 45 to -45, on unscaled time, so
        // they move while paused.
        UIController.instance.Move(btnPause, new Vector2(30f, -30f), 0.25f);
        UIController.instance.Move(panelPause, new Vector2(0f, -45f), 0.25f);
    }

    public void BtnResume()
    {
        Time.timeScale = 1;
        AudioController.PauseStreams(false);
        UIController.instance.Move(btnPause, new Vector2(-30f, -30f), 0.25f);
        UIController.instance.Move(panelPause, new Vector2(0f, 45f), 0.25f);
    }

    public void BtnMainMenu()
    {
        UIController.instance.BackToMainMenu();
    }
}
