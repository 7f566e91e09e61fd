/*
 * Pause screen for the eye-drop scene that also slides the tool panels out of view while paused.
 * Which panels move depends on ControllerDripEye.instance.isCotton: the cotton-bud panel in that
 * mode, otherwise the aerosol and reagent panels. Resume returns them to their play positions, and
 * the cotton-bud panel can also be hidden or shown on its own outside pausing.
 */
using UnityEngine;
using DG.Tweening;

public class UIDripEyesPause : MonoBehaviour {

    public static UIDripEyesPause instance;

    public RectTransform btnPause;
    public RectTransform panelPause;
    public GameObject panelAerosol, panelReagent, panelCottonBuds;

    void Awake()
    {
        instance = this;
    }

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
        UIController.instance.Move(btnPause, new Vector2(50f, -50f), 0.25f);
        UIController.instance.Move(panelPause, new Vector2(-50f, 0f), 0.25f);
        // The null checks let scenes that lack some of these panels use this script.
        if (ControllerDripEye.instance.isCotton)
        {
            if (panelCottonBuds != null)
            {
                // DOMoveX moves in world space over one second, and SetUpdate(true) lets it run
                // while time is frozen.
                panelCottonBuds.transform.DOMoveX(-4,1).SetUpdate(true); 
                AudioController.PlaySound("Poyavlen breketov");
            }
        }
        else
        {
            if (panelAerosol != null)
                panelAerosol.transform.DOMoveX(-3, 1).SetUpdate(true);
            if (panelReagent != null)
                panelReagent.transform.DOMoveX(-3, 1).SetUpdate(true);
        }
        
    }

    public void BtnResume()
    {
        Time.timeScale = 1;
        AudioController.PauseStreams(false);
        UIController.instance.Move(btnPause, new Vector2(-50f, -50f), 0.25f);
        UIController.instance.Move(panelPause, new Vector2(50f, 0f), 0.25f);
        if (ControllerDripEye.instance.isCotton)
        {
            if (panelCottonBuds != null)
                panelCottonBuds.transform.DOMoveX(0, 1).SetUpdate(true);
        }
        else
        {
            if (panelAerosol != null)
                panelAerosol.transform.DOMoveX(-0.2666664f, 1).SetUpdate(true);
            if (panelReagent != null)
                panelReagent.transform.DOMoveX(-0.2666664f, 1).SetUpdate(true);
        }
        
    }

    public void BtnMainMenu()
    {
        UIController.instance.BackToMainMenu();
    }

    /// <summary>
    /// Needs panelCottonBuds assigned, because it is not null-checked here.
    /// </summary>
    public void CottonBudsHide()
    {  
        panelCottonBuds.transform.DOMoveX(-4, 1).SetUpdate(true);
    }

    public void CottonBudsShow()
    {
        panelCottonBuds.transform.DOMoveX(0, 1).SetUpdate(true);
    }

}
