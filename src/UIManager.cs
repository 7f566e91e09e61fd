/*
 * Tweens the eye-check screen's panels. Showing the table brings the table panel, pause button and
 * star counter into view and dims the background to 0.7 alpha. Hiding sends them back, clears the
 * dim and sets the controller's isPanelChooice flag. Choosing a table hides both the table and
 * dandruff panels.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using FenveFen;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    public Image background;
    public Dandruff dandruf;

    public RectTransform panelDandruf;
    public RectTransform panelTable;
    public RectTransform btnPause;
    public RectTransform stars;

    public ControllerEyesightCheck controller;
    void Awake()
    {
        
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GetTableName(string typeTable)
    {
        TablePanelHide();
        DandrufPanelHide();
    }

    public void GetExclusiveTableName(string typeTable)
    {
        
    }

    public void DandrufPanelHide()
    {
        panelDandruf.DOAnchorPos(new Vector2(-47f, 0), 1.0f, false);
    }

    public void TablePanelShow()
    {
        // Anchored y 0 puts the panel in view. Hiding moves it to y 450.
        panelTable.DOAnchorPos(new Vector2(700f, 0), 1.0f, false).SetEase(Ease.OutQuad);
        btnPause.DOAnchorPos(new Vector2(50f, -50), 1.0f, false);
        stars.DOAnchorPos(new Vector2(40, -40), 1.0f, false);
        background.DOFade(0.7f, 1.0f);
    }

    public void TablePanelHide()
    {
        panelTable.DOAnchorPos(new Vector2(700f, 450), 1.0f, false).SetEase(Ease.OutQuad);
        // The pause button and stars mirror the table: x 50 and 40 when shown, -50 and -100 when
        // hidden.
        btnPause.DOAnchorPos(new Vector2(-50f, -50), 1.0f, false);
        stars.DOAnchorPos(new Vector2(-100, -40), 1.0f, false);
        background.DOFade(0f, 1.0f); 
        // Set as soon as the hide tween starts, not after it finishes.
        controller.isPanelChooice = true;

    }

    public void BtnSymbol()
    {
        
    }
}
