/*
 * Pause screen for the colour-vision scene. Pausing freezes scaled time and audio streams and
 * slides the pause panel in; resuming reverses it. The menu button returns through UIController,
 * which sets time scale back to 1.
 */
using UnityEngine;
using DG.Tweening;

public class UIPauseDaltonism : MonoBehaviour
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
        // These slides take half a second, twice as long as on the other pause screens; button x
        // -45 to 45, panel x 45 to -45.
        UIController.instance.Move(btnPause, new Vector2(45f, -45f), 0.5f);
        UIController.instance.Move(panelPause, new Vector2(-45f, 0f), 0.5f);
    }

    public void BtnResume()
    {
        Time.timeScale = 1;
        AudioController.PauseStreams(false);
        UIController.instance.Move(btnPause, new Vector2(-45f, -45f), 0.5f);
        UIController.instance.Move(panelPause, new Vector2(45f, 0f), 0.5f);
    }

    public void BtnMainMenu()
    {
        UIController.instance.BackToMainMenu();
    }
}
