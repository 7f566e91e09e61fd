using UnityEngine;

public partial class ReagentsManager
{
    /// <summary>
    /// Shows the tray of the reagent picked to be used next and hides the other trays still in
    /// the list.
    /// </summary>
    void TrayActive(string name)
    {
        for (int i = 0; i < trays.Count; i++)
        {
            trays[i].SetActive(trays[i].name == "Tray" + name);
        }
    }
}
