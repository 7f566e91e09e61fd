/*
 * Pauses and resumes the eye-check scene. Pausing freezes scaled time and audio streams, slides
 * the pause panel and button, and sets the shared pause flag on UIController; resuming undoes each
 * step.
 */
using UnityEngine;
using FenveFen;

public class UICheckEyesPause : MonoBehaviour {

    public RectTransform panelPause;
    public RectTransform btnPause;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void BtnPause()
    {
        // Zero time scale halts scaled-time gameplay, but the slides still play because
        // UIController.Move tweens on unscaled time.
        Time.timeScale = 0;
        AudioController.PauseStreams(true);
        UIController.instance.Move(panelPause, new Vector2(-50f, 0f), 0.25f);
        UIController.instance.Move(btnPause, new Vector2(850f, -50f), 0.25f);
        UIController.instance.isPause = true;
    }

    public void BtnResume()
    {
        Time.timeScale = 1;
        AudioController.PauseStreams(false);
        UIController.instance.Move(panelPause, new Vector2(50f, 0f), 0.25f);
        UIController.instance.Move(btnPause, new Vector2(750f, -50f), 0.25f);
        UIController.instance.isPause = false;
    }

    public void BtnMainMenu()
    {
        SceneLoader.Instance.SwitchToScene(Scenes.MainMenu);
        // UIController survives scene loads, so the flag is cleared and time scale restored, or
        // the menu would open paused.
        UIController.instance.isPause = false;
        Time.timeScale = 1;        
    }    
}
