/*
 * Handles the player's answers in the eye-chart minigame. The buttons show the symbols of the
 * current row from the Table component, and CheckButton compares the pressed symbol with the
 * table's chosen one. A right answer moves up a row, and a wrong one moves down a row unless
 * already on row 1. Each move restarts the row animation through PeppaControllerCheckEyes and
 * refills the buttons. Reaching row 6 ends the chart and adds one to MainManager.countCure.
 */
using UnityEngine.UI;
using UnityEngine;
using FenveFen;

public class SelectSymbolController : MonoBehaviour
{
    public static SelectSymbolController instance;

    //Configs
    public Button[] buttons;
    public GameObject table;

    //Vars
    public bool isTableChooice;
    public string soundName;
    /// <summary>
    /// The current chart row; it starts at 1, and CheckButton keeps it within 1 to 6.
    /// </summary>
    public int rowNumber = 1;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }

    void Update()
    {
        // Pressing R reloads the CheckEyes scene.
        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneLoader.Instance.SwitchToScene(Scenes.CheckEyes);
        }
        // Set from outside; it starts the animation for the current row once and then clears
        // itself.
        if (isTableChooice)
        {
            PeppaControllerCheckEyes.instance.SetRowAnim(rowNumber);
            isTableChooice = false;
        }
    }

    /// <summary>
    /// Clears every button first, then fills as many buttons as the row has symbols, leaving the
    /// rest blank and transparent; for example, 4 buttons and a 3-symbol row leave the fourth
    /// button empty.
    /// </summary>
    public void SetButton()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetComponent<Image>().sprite = null;
            buttons[i].GetComponent<Image>().color = new Color(1, 1, 1, 0);
            buttons[i].GetComponent<ButtonSymbol>().nameSymbol = string.Empty;
        }
        for (int i = 0; i < buttons.Length; i++)
        {
            if (table.GetComponent<Table>().rowTmp.Length > i)
            {
                buttons[i].GetComponent<ButtonSymbol>().nameSymbol = table.GetComponent<Table>().rowTmp[i].name;
                buttons[i].GetComponent<Image>().sprite = table.GetComponent<Table>().rowTmp[i].GetComponent<SpriteRenderer>().sprite;
                buttons[i].GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
        }
    }

    public void CheckButton(string buttonName)
    {
        EventManager.TriggerEvent(MyEventType.EVENT_ON_PANELSYMBOL_HIDE);
        // Compares against the GameObject name of the row symbol at index rndSymbol.
        if (buttonName == table.GetComponent<Table>().rowTmp[table.GetComponent<Table>().rndSymbol].name)
        {
            soundName = table.GetComponent<Table>().rowTmp[table.GetComponent<Table>().rndSymbol].GetComponent<SoundSymbol>().nameSound;
            rowNumber += 1;
            PeppaControllerCheckEyes.instance.SetRowAnim(rowNumber);
            AudioController.Release();
            table.GetComponent<Table>().RowPointSet(rowNumber);
            SetButton();
            // At row 6 the character is set talking, then IdlePlay clears isRow1 and the cure
            // count goes up.
            if (rowNumber == 6)
                PeppaControllerCheckEyes.instance.SetTalk();
            if (rowNumber > 5)
            {
                PeppaControllerCheckEyes.instance.IdlePlay();
                MainManager.countCure += 1;
            }
            AudioController.PlaySound(soundName);
        }
        else
        {
            if (rowNumber != 1)
            {
                rowNumber -= 1;
                PeppaControllerCheckEyes.instance.SetRowAnim(rowNumber);
                table.GetComponent<Table>().RowPointSet(rowNumber);
                SetButton();
                AudioController.Release();
                // Range(19, 21) with ints excludes 21, so this plays hp-19 or hp-20.
                AudioController.PlaySound("hp-" + Random.Range(19, 21));
            }
            else
            {
                // On row 1 a wrong answer only shows the panel again.
                EventManager.TriggerEvent(MyEventType.EVENT_ON_PANELSYMBOL_SHOW);
            }
        }
    }
}
