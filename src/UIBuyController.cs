using UnityEngine;
using DG.Tweening;

public class UIBuyController : MonoBehaviour
{
    public static UIBuyController instance;
    public RectTransform panelBuy;

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void BtnBuy()
    {
        // The purchase outcome is handled inside BillingManager.
        BillingManager.Instance.Purchase(BillingManager.Products.SKU_CYBER_LENS);
    }

    public void BtnClose()
    {
        // Close and show are the same 0.5 s tween on one transform, scaling to 0 and to 1.
        panelBuy.DOScale(0, 0.5f);
    }

    public void PanelShow()
    {
        panelBuy.DOScale(1, 0.5f);
    }
}
