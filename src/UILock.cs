/*
 * Slides the star, lens and unlock panels for locked lenses. BtnLock brings in the unlock panel
 * for the named lens, and a buy button stores the unlock in PlayerPrefs and sets a matching flag.
 * BtnBack or a purchase sends every panel back to its rest position.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using FenveFen;

public class UILock : MonoBehaviour
{

    public RectTransform panelStar;
    public Text stars;
    public RectTransform panelLense;
    public RectTransform panelUnlock,panelUnlockExclusive;

    public bool isunlockLense;
    public bool isunlockLenseExclusive;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BtnLock(string name)
    {
        // Only "Lense" and "LenseExclusive" are handled; any other name leaves the panels where
        // they are.
        if (name == "Lense")
        {
            // These one-second tweens run on scaled time, so they stall while Time.timeScale is 0.
            panelStar.DOAnchorPos(new Vector2(40, -40), 1);
            panelLense.DOAnchorPos(new Vector2(-50, 0), 1);
            panelUnlock.DOAnchorPos(new Vector2(0, 0), 1);
        }
        if (name == "LenseExclusive")
        {
            panelStar.DOAnchorPos(new Vector2(40, -40), 1);
            panelLense.DOAnchorPos(new Vector2(-50, 0), 1);
            panelUnlockExclusive.DOAnchorPos(new Vector2(0, 0), 1);
        }
    }

    public void BtnBack()
    {
        panelStar.DOAnchorPos(new Vector2(-100, -40), 1);
        panelLense.DOAnchorPos(new Vector2(50, 0), 1);
        panelUnlockExclusive.DOAnchorPos(new Vector2(0, -350), 1);
        panelUnlock.DOAnchorPos(new Vector2(0, -350), 1);
    }

    public void BtnBuyLense(int count)
    {
        // The stored 1 persists across launches until PlayerPrefs is cleared, for example by the
        // main menu's ClearSave.
        PlayerPrefs.SetInt("Lense", 1);
        isunlockLense = true;
        PanelsHide();
    }

    public void BtnBuyLenseExclusive(int count)
    {
        PlayerPrefs.SetInt("LenseExclusive", 1);
        isunlockLenseExclusive = true;
        PanelsHide();
    }

    void PanelsHide()
    {
        panelStar.DOAnchorPos(new Vector2(-100, -40), 1);
        panelLense.DOAnchorPos(new Vector2(50, 0), 1);
        panelUnlockExclusive.DOAnchorPos(new Vector2(0, -350), 1);
        panelUnlock.DOAnchorPos(new Vector2(0, -350), 1);
    }
}
