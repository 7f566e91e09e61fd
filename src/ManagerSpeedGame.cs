using UnityEngine;

public class ManagerSpeedGame : MonoBehaviour
{
    public float speedValue;
    GUIStyle styleGUI = new GUIStyle();

    private float speed = 1;
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        styleGUI.fontSize = 60;
        styleGUI.fontStyle = FontStyle.Bold;
        styleGUI.normal.textColor = Color.red;
        Time.timeScale = speed;
    }

    // Update is called once per frame
    void Update()
    {
        // Each scroll step changes speed by speedValue, never below speedValue, and a middle click
        // resets it to 1.
        // timeScale is written every frame, so any value set elsewhere, such as a pause, is
        // replaced.
        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
            speed += speedValue;
        }
        else if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            speed = Mathf.Max(speed - speedValue, speedValue);
        }
        else if (Input.GetMouseButtonDown(2))
        {
            speed = 1;
        }
        Time.timeScale = speed;
    }
    private void OnGUI()
    {
        // The label appears only while the scale differs from 1.
        if (Time.timeScale != 1)
        {
            GUI.Label(new Rect((Screen.width / 2) - 150, 10, 200, 100), "Scale tyme: " + speed.ToString(), styleGUI);
        }
    }
}
