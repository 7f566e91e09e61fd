using UnityEngine;

public partial class ReagentsManager
{
    /// <summary>
    /// Shows the tray of the reagent picked to be used next and hides the others, the tray of the
    /// reagent just finished (already out of the list) too.
    /// </summary>
    void TrayActive(string name)
    {
        for (int i = 0; i < reagents.Count; i++)
        {
            reagents[i].GetComponent<Reagent>().tray.SetActive(reagents[i].name == name);
        }
    }
}
