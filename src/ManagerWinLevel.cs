/*
 * Spawns the win panel from a prefab when called.
 */
using UnityEngine;

public class ManagerWinLevel : MonoBehaviour
{
    public static ManagerWinLevel instance;
    public GameObject panel;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PanelShow()
    {
        // Every call creates a new copy at the world origin. Calling it twice gives two panels.
        GameObject panelCopy = Instantiate(panel, new Vector2(0, 0), Quaternion.identity);
        panelCopy.GetComponent<Animator>().Play("Show");
        // isIdle is set right after Show starts, so the animator can move to idle.
        panelCopy.GetComponent<Animator>().SetBool("isIdle", true);
    }
}
