/*
 * Manages the table and symbol panels of the symbol-selection scene. TableShow slides the table
 * panel in at a height chosen by screen aspect. Picking a table builds it through InstanceTable,
 * marks the choice on SelectSymbolController and swaps the table panel for the symbol panel. Show
 * and hide events slide the symbol panel in and out.
 */
using UnityEngine;
using FenveFen;

public class UITableSelect : MonoBehaviour {

    public RectTransform panelTable, panelSymbol;
    public RectTransform btnPause;

    void Awake()
    {
        EventManager.AddListener(MyEventType.EVENT_ON_PANELSYMBOL_SHOW, OnEventPanelSymbolShow);
        EventManager.AddListener(MyEventType.EVENT_ON_PANELSYMBOL_HIDE, OnEventPanelSymbolHide);
    }
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void GetTableName(string nameTable)
    {
        InstanceTable.instance.Instance(nameTable);
        AudioController.PlaySound("knopka");
        // Tells SelectSymbolController that a table has now been picked.
        SelectSymbolController.instance.isTableChooice = true;
        TableHide();
    }

    public void TableShow()
    {
        AudioController.PlaySound("ZvykZaleta");
        print(Camera.main.aspect);
        // Checks run from widest to narrowest and the first match wins: aspect 1.78 gives y 53,
        // 1.65 gives 63, exactly 1.6 gives 75, 1.55 gives 90, and 1.33 falls through to 128.
        if (Camera.main.aspect >= 1.7f)
        {
            print("16:9");
            UIController.instance.Move(panelTable, new Vector2(165, 53f), 0.25f);
        }
        else
        if (Camera.main.aspect > 1.6f)
        {
            print("5:3");
            UIController.instance.Move(panelTable, new Vector2(165, 63f), 0.25f);
        }
        else
        if (Camera.main.aspect.Equals(1.6f))
        {
            print("16:10");
            UIController.instance.Move(panelTable, new Vector2(165, 75f), 0.25f);
        }
        else
        if (Camera.main.aspect >= 1.5f)
        {
            print("3:2");
            UIController.instance.Move(panelTable, new Vector2(165, 90f), 0.25f);
        }
        else
        {/* 4:3*/
            print("4:3");
            UIController.instance.Move(panelTable, new Vector2(165, 128f), 0.25f);
        }
        UIController.instance.Move(btnPause, new Vector2(-50f, -50f), 0.25f);
        panelTable.gameObject.SetActive(true);
    }

    public void TableHide()
    {
        // Deactivates the table panel in the same call as its slide away, and activates the symbol
        // panel so a show event can slide it in.
        UIController.instance.Move(panelTable, new Vector2(168, 500f), 0.25f);
        UIController.instance.Move(btnPause, new Vector2(-50f, -50f), 0.25f);
        panelTable.gameObject.SetActive(false);
        panelSymbol.gameObject.SetActive(true);
    }

    /// <summary>
    /// The same slide as the hide event handler, callable directly from a button.
    /// </summary>
    public void PanelSymbolHide()
    {
        UIController.instance.Move(panelSymbol, new Vector2(100, 0f), 0.25f);
    }

    void OnEventPanelSymbolHide(Message arg0)
    {
        UIController.instance.Move(panelSymbol, new Vector2(100, 0f), 0.25f);
    }

    void OnEventPanelSymbolShow(Message arg0)
    {
        UIController.instance.Move(panelSymbol, new Vector2(-50f, 0f), 0.25f);
    }
}
