/*
 * Spawns the chosen table prefab at `tablePoint`. It finds the name's index in `nameTable`, whose
 * entries line up with the `tables` array, then hands the new object to `SelectSymbolController`,
 * sets its row, and refreshes the controller's buttons.
 */
using UnityEngine;

public class InstanceTable : MonoBehaviour
{
    public static InstanceTable instance;
    public GameObject[] tables;
    public Transform tablePoint;

    /// <summary>
    /// Position i selects `tables[i]`; "table_3" is absent, so for example "table_4" maps to
    /// `tables[2]`.
    /// </summary>
    private string[] nameTable = { "table_1", "table_2", "table_4", "table_5", "table_6" };
    // Start is called before the first frame update
    void Start()
    {
        // Assigned in `Start`, so `instance` is unset for any caller that runs before this
        // object's first frame.
        instance = this;
    }

    public void Instance(string tableName)
    {
        Debug.Log("Name: " + tableName);
        for (int i = 0; i < nameTable.Length; i++)
        {
            if (nameTable[i] == tableName)
            {
                SelectSymbolController.instance.table = Instantiate(tables[i], tablePoint.transform.position, Quaternion.identity);
                SelectSymbolController.instance.table.GetComponent<Table>().RowPointSet(SelectSymbolController.instance.rowNumber);
            }
        }
        // Runs even when no name matched, in which case the controller keeps its previous table.
        SelectSymbolController.instance.SetButton();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
