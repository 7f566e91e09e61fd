/*
 * A waiting-room patient chosen by tapping. While the nurse can go and no patient is taken, a tap
 * hides the circles and records this name. It then walks out only in low difficulty or when its
 * time label matches the controller's rndTime.
 */
using UnityEngine;
using DG.Tweening;

public class WaitingRoomPatients : MonoBehaviour
{
    public GameObject txtTime;
    public Transform pointsDoors;
    public string layerName;
    public int layerOrder;
    /// <summary>
    /// Static, so the first accepted tap blocks every patient; Start resets it.
    /// </summary>
    public static bool isOneTouch = false;

    void Start()
    {
        isOneTouch = false;
        if (WaitingRoomController.instance.isLowDifficulty)
        {
            txtTime.SetActive(false);
        }
        txtTime.GetComponent<MeshRenderer>().sortingLayerName = layerName;
        txtTime.GetComponent<MeshRenderer>().sortingOrder = layerOrder;
        // Float Random.Range gives speeds from 0.3 to 1, putting patients out of step; walking
        // restores 1.
        gameObject.GetComponent<Animator>().speed = Random.Range(0.3f,1f);
    }

    void Update()
    {
        
    }

    void MoveToDoors()
    {
        gameObject.GetComponent<Animator>().speed = 1f;
        // After the linear 3 s walk the controller is told they are leaving, and a 5 s move to x =
        // 8.76 follows.
        transform.DOMove(pointsDoors.position, 3f).SetEase(Ease.Linear).OnComplete(delegate {
            WaitingRoomController.instance.isPatientAndNurseGo = true;
            transform.DOMoveX(8.76f, 5f);
        });
        GetComponent<Animator>().Play("Walk");
    }

    void OnMouseDown()
    {
        if (WaitingRoomController.instance.isNurseCanGo == true && !isOneTouch)
        {
            WaitingRoomController.instance.PatientsCircleHide();
            BufferManager.SetVar(BufferManager.Vars.PatientType, gameObject.name);
            if (WaitingRoomController.instance.isLowDifficulty == true)
            {
                MoveToDoors();
                isOneTouch = true;
            }
            else
            {
                if (WaitingRoomController.instance.rndTime == txtTime.GetComponent<TextMesh>().text)
                {
                    txtTime.SetActive(false);
                    MoveToDoors();
                    isOneTouch = true;
                }
            }
        }
    }

    void GoAway()
    {
        WaitingRoomController.instance.isPatientAndNurseGo = true;
        transform.DOMoveX(8.76f, 5f);
    }
}
