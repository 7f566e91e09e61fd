/*
 * Turns presses of the primary mouse button or touch into vertical swipes and taps. Update records
 * where a press starts and follows its Y; once the drag passes the threshold, it publishes Up or
 * Down in the static SwipeState. A release with a short drag counts as a tap, and TapDetect passes
 * it on as a lane change through Corridor.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
    private float dragDistance;
    private float firstTouchPositionY;
    private float lastTouchPositionY;
     bool canModifyState;
    private float YCoordinate;

    public static SwipeStates SwipeState;
    public static InputController Instance;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // The threshold scales with the screen: on a 1920-pixel-tall screen, a drag must exceed
        // 288 pixels.
        dragDistance = Screen.height * 0.15f;
        SwipeState = SwipeStates.None;
    }
    void Update()
    {
        if (!UIController2.Instance.isPause)
        {

            if (Input.GetMouseButtonDown(0))
            {
                firstTouchPositionY = Input.mousePosition.y;
                lastTouchPositionY = Input.mousePosition.y;
                canModifyState = true;
            }
            // After a swipe fires, the next held frame resets SwipeState to None, so readers see
            // Up or Down only briefly.
            if (Input.GetMouseButton(0))
            {
                if (canModifyState)
                {
                    lastTouchPositionY = Input.mousePosition.y;
                    if (Mathf.Abs(lastTouchPositionY - firstTouchPositionY) > dragDistance)
                    {
                        if (lastTouchPositionY - firstTouchPositionY > 0)
                            SwipeState = SwipeStates.Up;
                        else
                            SwipeState = SwipeStates.Down;
                        // Blocks further swipes until release, so one drag yields one swipe.
                        canModifyState = false;
                    }
                }
                else if (SwipeState != SwipeStates.None)
                    SwipeState = SwipeStates.None;
            }
            if (Input.GetMouseButtonUp(0))
            {
                // A release after any swipe has moved at least dragDistance, so it is never also
                // counted as a tap.
                if (Mathf.Abs(lastTouchPositionY - firstTouchPositionY) < dragDistance)
                {
                    TapDetect();
                }
                if (SwipeState != SwipeStates.None)
                    SwipeState = SwipeStates.None;
                firstTouchPositionY = 0;
                lastTouchPositionY = 0;
            }
        }
    }

    void TapDetect()
    {
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y < 3 && !UIController2.Instance.IsPause)
        {
            // Taps within 1 world unit vertically of the player are ignored; taps above it send
            // true and taps below it send false.
            if (Mathf.Abs(Camera.main.ScreenToWorldPoint(Input.mousePosition).y - PeppasControllerCorridor.Instance.PositionController.position.y) > 1)
            {
                if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y > PeppasControllerCorridor.Instance.PositionController.position.y)
                {
                    Corridor.Instance.LineControll(true);
                }
                else if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y < PeppasControllerCorridor.Instance.PositionController.position.y)
                {
                    Corridor.Instance.LineControll(false);
                }
            }
        }
    }
}
