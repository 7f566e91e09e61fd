/*
 * Shows one purchasable table in a shop list, with ownership stored in `PlayerPrefs` under
 * `nameTable` + "Purchased". `Start` dims and locks the table button while the flag is 0, and
 * unlocks it when it is 1. `BtnBuy` saves the flag at once. The coroutine then reveals the table
 * after 0.3 s with particles and a fade to full opacity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ExclusiveTable : MonoBehaviour
{
    public GameObject btnBuy;
    public GameObject labelPrice;
    public Image img;
    public Button btnTable;
    public int price;
    public string nameTable;

    public ParticleSystem particlePurchase;

    // Start is called before the first frame update
    void Start()
    {
        // A missing key reads as 0, so a table is locked until bought; a stored value other than 0
        // or 1 matches neither branch and keeps the scene's default state.
        if (PlayerPrefs.GetInt(nameTable + "Purchased") == 0)
        {
            btnBuy.SetActive(true);
            labelPrice.SetActive(true);
            btnTable.interactable = false;
            img.color = new Color(1, 1, 1, 0.4f);
        }
        else if (PlayerPrefs.GetInt(nameTable + "Purchased") == 1)
        {
            btnBuy.SetActive(false);
            labelPrice.SetActive(false);
            btnTable.interactable = true;
            img.color = new Color(1, 1, 1, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void BtnBuy()
    {
        StartCoroutine(PurchasedTable());
        // The flag is written immediately, not after the delay, so the purchase is stored even if
        // the coroutine never finishes.
        PlayerPrefs.SetInt(nameTable + "Purchased", 1);
    }

    IEnumerator PurchasedTable()
    {
        yield return new WaitForSeconds(0.3f);
        this.particlePurchase.transform.position = btnTable.transform.position;
        this.particlePurchase.Play();
        this.labelPrice.SetActive(false);
        this.btnBuy.SetActive(false);
        this.btnTable.interactable = true;
        // The fade starts from the 0.4 alpha set in `Start` and reaches full opacity over one
        // second.
        img.DOFade(1, 1);
    }
}
