using UnityEngine;

public class UIWaitingRoom : MonoBehaviour {

    public RectTransform panelTime;

	// Use this for initialization
	void Start () {
        // The timer panel shows only outside low difficulty; WaitingRoomController.instance must
        // already exist when this Start runs.
        if (!WaitingRoomController.instance.isLowDifficulty)
        {
            panelTime.gameObject.SetActive(true);
        }
        else
        {
            panelTime.gameObject.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
