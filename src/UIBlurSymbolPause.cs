/*
 * Pause menu buttons. Pausing freezes game time and audio streams and slides the pause button and
 * panel. Resuming undoes both, using opposite vectors for the moves.
 */
using UnityEngine;
using DG.Tweening;

public class UIBlurSymbolPause : MonoBehaviour
{
    public RectTransform btnPause;
    public RectTransform panelPause;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void BtnPause()
    {
        AudioController.PauseStreams(true);
        // Setting timeScale to zero stops time-scaled updates and waits until BtnResume sets it
        // back to 1.
        Time.timeScale = 0;
        UIController.instance.Move(btnPause, new Vector2(-45, -45), 0.5f);
        UIController.instance.Move(panelPause, new Vector2(50, 0), 0.5f);
    }

    public void BtnResume()
    {
        AudioController.PauseStreams(false);
        Time.timeScale = 1;
        UIController.instance.Move(btnPause, new Vector2(45, -45), 0.5f);
        UIController.instance.Move(panelPause, new Vector2(-50, 0), 0.5f);
    }

    public void BtnMainMenu()
    {
        UIController.instance.BackToMainMenu();
    }
}
