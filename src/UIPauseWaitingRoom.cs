/*
 * Pause screen for the waiting-room scene. Freezing time and audio streams and sliding the pause
 * panel in happen together, and resume undoes both. Main menu goes through UIController, so time
 * scale is restored before the menu loads.
 */
using UnityEngine;
using DG.Tweening;

public class UIPauseWaitingRoom : MonoBehaviour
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
        // Same layout as the cabinet pause: the button moves from x -45 to 45 and the panel from y
        // 45 to -45.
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
