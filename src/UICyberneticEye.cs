/*
 * Drives the cybernetic-eye overlays from event messages. An anim-disable event stops two
 * animators and turns on pointer tracking, a done event stops the circle's vertical tracking, and
 * Update applies whatever tracking is on each frame. The colour buttons tint the background
 * through the scene controller at 0.6 alpha.
 */
using UnityEngine;

public class UICyberneticEye : MonoBehaviour {

    public GameObject canvasMain, canvasCircleEye2, canvasCircleEye1;
    public Transform circle;
    bool isCirecleEyeHorizontal;
    bool isFollow;

    void Awake()
    {
        // Subscribed in Awake so the handlers exist before any Start in the scene runs.
        EventManager.AddListener(MyEventType.EVENT_ON_ANIM_DISABLE, OnEventAnimDisable);
        EventManager.AddListener(MyEventType.EVENT_ON_DONE, OnEventDone);
    }

    void OnEventDone(Message arg0)
    {
        // Only horizontal tracking stops here; isFollow stays true, so the eye keeps following the
        // pointer.
        isCirecleEyeHorizontal = false;
        canvasCircleEye2.GetComponent<Animator>().enabled = false;
    }

    void OnEventAnimDisable(Message arg0)
    {
        canvasMain.GetComponent<Animator>().enabled = false;
        canvasCircleEye1.GetComponent<Animator>().enabled = false;
        isFollow = true;
        isCirecleEyeHorizontal = true;
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if(isCirecleEyeHorizontal)
            circle.transform.position = new Vector2(circle.transform.position.x, Pointer.pos.position.y);
        if (isFollow)
            canvasCircleEye1.transform.position = Pointer.pos.position;
    }

    public void BtnRed()
    {
        CyberneticEyeController.instance.ColoeBackgroundChange(new Color(1,0,0,0.6f));
    }

    public void BtnBlue()
    {
        CyberneticEyeController.instance.ColoeBackgroundChange(new Color(0,0,1,0.6f));
    }

    public void BtnGreen()
    {
        CyberneticEyeController.instance.ColoeBackgroundChange(new Color(0,1,0,0.6f));
    }

    public void BtnBlack()
    {
        CyberneticEyeController.instance.ColoeBackgroundChange(new Color(0,0,0,0.6f));
    }

}
