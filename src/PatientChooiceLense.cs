/*
 * Shows the chosen eyewear on the patient and records the choice in `BufferManager` static fields.
 * Each Set method activates one overlay object and raises its flag; each Hide method deactivates
 * it and clears the flag. `GetEasePos` returns the glass overlay's position, which `Lense` uses as
 * the shared snap point for all items.
 */
using UnityEngine;

public class PatientChooiceLense : MonoBehaviour
{
    public static PatientChooiceLense instance;
    public GameObject glass;
    public GameObject lense;
    public GameObject cyberLens;

    void Awake()
    {
        // Set in `Awake` so items can call `instance` from their first interaction.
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

    public Vector2 GetEasePos()
    {
        return glass.transform.position;
    }

    public void SetColorGlass(Color color)
    {
        glass.SetActive(true);
        glass.GetComponent<SpriteRenderer>().color = color;
        BufferManager.isChooiceGlass = true;
        // Glasses and lenses both write `colorGlass`, so it holds whichever colour was set last.
        BufferManager.colorGlass = color;
    }

    public void SetColorLense(Color color)
    {
        lense.SetActive(true);
        lense.GetComponent<SpriteRenderer>().color = color;
        BufferManager.colorGlass = color;
        BufferManager.isChooiceLense = true;
    }

    public void SetCyberLens()
    {
        // The cyber lens keeps its own sprite colour; only its flag is recorded.
        cyberLens.SetActive(true);
        BufferManager.isChooiceCyberLens = true;
    }

    public void GlassHide()
    {
        glass.SetActive(false);
        BufferManager.isChooiceGlass = false;
    }

    public void LenseHide()
    {
        lense.SetActive(false);
        BufferManager.isChooiceLense = false;
    }

    public void CyberLensHide()
    {
        cyberLens.SetActive(false);
        BufferManager.isChooiceCyberLens = false;
    }
}
