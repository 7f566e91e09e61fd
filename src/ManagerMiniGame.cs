/*
 * Keeps a win count saved in PlayerPrefs under "CounterWin" and survives scene loads. A static
 * flag that other scenes read decides where the cabinet skip button goes.
 */
using UnityEngine;
using FenveFen;

public class ManagerMiniGame : MonoBehaviour
{
    public static ManagerMiniGame instance;
    public float rndMinigame;
    public int counterWin;    
    public static bool isStrtCorridor = true;
    void Awake()
    {
        // Without a saved key, counterWin keeps its serialized value.
        if (PlayerPrefs.HasKey("CounterWin"))
        {
            counterWin = PlayerPrefs.GetInt("CounterWin");
        }
        instance = this;
    }

    public void IncrementWin()
    {
        
        // Writes the current counterWin as it is. Other code must change the field before calling.
        PlayerPrefs.SetInt("CounterWin", counterWin);
    }
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
