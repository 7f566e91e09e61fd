using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Shows and hides the symbol panel through its animator. Awake registers handlers for the panel
/// hide and show events, so other scripts can drive the panel without a reference. Start plays the
/// show animation once.
/// </summary>
public class UIBlurSymbolController : MonoBehaviour
{
    public static UIBlurSymbolController instanc;

    public Animator panelAnimator;

    public Button[] btn;

    void Awake()
    {
        instanc = this;
        // Listeners are added in Awake so events raised during other scripts' Start calls are
        // still received.
        EventManager.AddListener(MyEventType.EVENT_ON_PANELSYMBOL_HIDE, OnEventPanelSymbolHide);
        EventManager.AddListener(MyEventType.EVENT_ON_PANELSYMBOL_SHOW, OnEventPanelSymbolShow);
    }

    void OnEventPanelSymbolHide(Message arg0)
    {
        PanelSymbolHide();
    }
    void OnEventPanelSymbolShow(Message arg0)
    {
        PanelSymbolShow();
    }


    // Start is called before the first frame update
    void Start()
    {
        PanelSymbolShow();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void PanelSymbolHide()
    {
        panelAnimator.Play("PanelSymbolHide");
    }

    void PanelSymbolShow()
    {
        panelAnimator.Play("PanelSymbolAnimScale");
    }
}
