/*
 * Pause screen for the contact-lens scene. Pausing freezes scaled time and audio streams and swaps
 * the pause button for the pause panel; resuming reverses this. The menu button leaves through
 * UIController, which restores time scale.
 */
using UnityEngine;
using DG.Tweening;

public class UIPauseChooiceContactLense : MonoBehaviour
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
        // The button slides from x -50 to 100 and the panel from x 130 to 0, with y unchanged,
        // over a quarter second.
        UIController.instance.Move(btnPause, new Vector2(100f, 50f), 0.25f);
        UIController.instance.Move(panelPause, new Vector2(0f, 60f), 0.25f);
    }

    public void BtnResume()
    {
        Time.timeScale = 1;
        AudioController.PauseStreams(false);
        UIController.instance.Move(btnPause, new Vector2(-50f, 50f), 0.25f);
        UIController.instance.Move(panelPause, new Vector2(130f, 60f), 0.25f);
    }

    public void BtnMainMenu()
    {
        UIController.instance.BackToMainMenu();
    }
}
