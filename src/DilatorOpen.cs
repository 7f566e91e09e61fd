/*
 * Lets the player apply the dilator to the eye. On difficulty 1 a single click sends it to
 * `point`. On difficulty 2 it is dragged until a raycast at the nozzle lands on an object tagged
 * "Serviete". Either path clears `isOnePlay`, so the finish runs once, and starts `Done`. `Done`
 * plays the eye animation, shows the win panel and then loads a scene chosen by
 * `ControllerDripEye.countEase`.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FenveFen;
using DG.Tweening;

public class DilatorOpen : MonoBehaviour
{
    public Transform nozzle;
    public Transform point;

    private RaycastHit2D hit;

    /// <summary>
    /// True until the dilator has been sent to its target; it gates the click finish, the raycast
    /// finish and the scale-back on release.
    /// </summary>
    private bool isOnePlay = true;
    // Start is called before the first frame update
    void Start()
    {
        isOnePlay = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnMouseDown()
    {
        AudioController.PlaySound("knopka");
        if (DifficultyController.instance.difficulty == 1 && isOnePlay)
        {
            isOnePlay = false;
            // The scale and move tweens both last one second, the same as the first wait in
            // `Done`, so the win panel appears as the dilator arrives.
            transform.DOScale(0.2f, 1);
            DilatorDeleteController.instance.isClose = true;
            transform.DOMove(new Vector2(point.position.x, point.position.y), 1);
            StartCoroutine(Done());
        }
    }

    private void OnMouseDrag()
    {
        if (DifficultyController.instance.difficulty == 2)
        {
            DilatorDeleteController.instance.isClose = true;
            // Both screen-to-world calls read the same mouse position; z is forced to 0 so the
            // dilator stays in the 2D plane.
            transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,
                                                                 Camera.main.ScreenToWorldPoint(Input.mousePosition).y,
                                                                 0);
            transform.DOScale(0.2f, 1);
            Hit();
        }
    }

    private void OnMouseUp()
    {
        if (DifficultyController.instance.difficulty == 2 && isOnePlay)
            transform.DOScale(1, 1);
    }

    private void Hit()
    {
        // A zero-direction ray only tests the point under the nozzle, so `hit` is whatever
        // collider sits beneath it this frame.
        hit = Physics2D.Raycast(nozzle.position, Vector2.zero, 100);
        if (hit.collider != null && hit.transform.tag == "Serviete" && isOnePlay)
        {
            transform.DOMove(new Vector2(point.position.x, point.position.y), 1);
            Debug.Log("sdjgsdgsdsdsdg");
            StartCoroutine(Done());
            // Cleared after `Done` starts; because `isOnePlay` is checked first, later drag frames
            // over the target cannot start `Done` again.
            isOnePlay = false;
        }
    }

    IEnumerator Done()
    {
        DilatorDeleteController.instance.EyeAnimRevertPlay();
        yield return new WaitForSeconds(1);
        ManagerWinLevel.instance.PanelShow();
        AudioController.PlaySound("Yspeshno vupolneno");

        yield return new WaitForSeconds(1);
        // A `countEase` of 2 resets the counter and returns to the cabinet; any other value
        // reloads the dilator scene.
        if (ControllerDripEye.countEase == 2)
        {
            ControllerDripEye.countEase = 0;
            SceneLoader.Instance.SwitchToScene(Scenes.OculistCabinet);
        }
        else
            SceneLoader.Instance.SwitchToScene(Scenes.EyesDilator);
    }
}
