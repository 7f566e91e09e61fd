/*
 * Drives a patient sprite in the oculist cabinet scene. On Awake it moves the child sprites onto
 * the "Main" sorting layer, and on Start it applies eyewear choices held in static BufferManager
 * flags. Each entrance routine tweens the x position to
 * OculistCabinetController.Instance.PatientsFinishPosition while switching Animator states, and
 * the coroutine versions use fixed waits timed against the tween length. Exit walks back to the
 * start position, closes the doors, then loads the next scene after a delay.
 */
using FenveFen;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

public class Patient : MonoBehaviour
{
    [HideInInspector]
    public List<SpriteRenderer> AllRenderers;

    public EYES Eyes;
    public SpriteRenderer HalfUP;
    public SpriteRenderer HalfDown;

    private bool IsAimStarted = false;

    private bool DoorOpened = false;

    public GameObject glass;
    public GameObject lense;
    public GameObject cyberLens;

    private void Awake()
    {
        // GetComponentsInChildren skips inactive children by default, so a child switched on later
        // keeps its own sorting layer.
        AllRenderers = GetComponentsInChildren<SpriteRenderer>().ToList();
        foreach (SpriteRenderer renderer in AllRenderers)
        {
            renderer.sortingLayerName = "Main";
        }
    }

    void Start()
    {
        // Each flag is cleared once applied, so a choice affects only the next patient that
        // starts. Glass and lense both take BufferManager.colorGlass. The cyber lens block runs
        // last, so when its flag is set cyberLens ends active even if an earlier block hid it.
        if (BufferManager.isChooiceGlass)
        {
            glass.GetComponent<SpriteRenderer>().color = BufferManager.colorGlass;
            glass.SetActive(true);
            cyberLens.SetActive(false);
            BufferManager.isChooiceGlass = false;

        }
        if (BufferManager.isChooiceLense)
        {
            lense.GetComponent<SpriteRenderer>().color = BufferManager.colorGlass;
            lense.SetActive(true);
            cyberLens.SetActive(false);
            BufferManager.isChooiceLense = false;
        }
        if (BufferManager.isChooiceCyberLens)
        {
            cyberLens.SetActive(true);
            BufferManager.isChooiceCyberLens = false;
        }
    }

	public void EnterToCabinet()
	{
        GetComponent<Animator>().SetFloat("Speed", 1);
        GetComponent<Animator>().speed = 1;
        // The linear 3 s walk ends by starting the looped "Shagi" sound and the Idle trigger.
        transform.DOMoveX(OculistCabinetController.Instance.PatientsFinishPosition, 3f).SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                AudioController.PlaySoundLoop("Shagi");
                GetComponent<Animator>().SetTrigger("Idle");
            });
    }

    public void EnterToCabinetWithFall()
    {
        StartCoroutine(IEnterToCabinetWithFall());
    }

    IEnumerator IEnterToCabinetWithFall()
    {
        GetComponent<Animator>().SetFloat("Speed", 1);
        GetComponent<Animator>().speed = 1;
        // No ease is set here, so the patient keeps sliding while Fall plays. Timeline: Fall at 1
        // s, FallUp at 2 s, idle at 3.5 s.
        transform.DOMoveX(OculistCabinetController.Instance.PatientsFinishPosition, 3f);
        yield return new WaitForSeconds(1f);
        GetComponent<Animator>().Play("Fall");
        yield return new WaitForSeconds(1f);
        GetComponent<Animator>().Play("FallUp");
        yield return new WaitForSeconds(1.5f);
        GetComponent<Animator>().Play("PatientsIdle");
    }

    public void EnterToCabinetBackward()
    {
        StartCoroutine(IEnterToCabinetBackward());
    }

    IEnumerator IEnterToCabinetBackward()
    {
        // Negating x scale mirrors the sprite, and Speed -1 plays the walk in reverse. The flip is
        // not reverted when the coroutine ends.
        transform.localScale = new Vector2(transform.localScale.x * (-1), transform.localScale.y);
        transform.DOMoveX(OculistCabinetController.Instance.PatientsFinishPosition, 3f).SetEase(Ease.Linear);
        GetComponent<Animator>().SetFloat("Speed", -1);
        GetComponent<Animator>().speed = 1;
        yield return new WaitForSeconds(3f);
        GetComponent<Animator>().Play("PatientsIdle");
    }

    public void EnterToCabinetLooking()
    {
        StartCoroutine(IEnterToCabinetLooking());
    }

    IEnumerator IEnterToCabinetLooking()
    {
        // The 9 s tween matches the 9 s wait, so idle begins on arrival.
        transform.DOMoveX(OculistCabinetController.Instance.PatientsFinishPosition, 9f).SetEase(Ease.Linear);
        GetComponent<Animator>().Play("Looking");
        yield return new WaitForSeconds(9f);
        GetComponent<Animator>().Play("PatientsIdle");
    }

    public void EnterToCabinetFallAndWring()
    {
        StartCoroutine(IEnterToCabinetFallAndWring());
    }

    IEnumerator IEnterToCabinetFallAndWring()
    {
        GetComponent<Animator>().SetFloat("Speed", 1);
        GetComponent<Animator>().speed = 1;
        GetComponent<Animator>().Play("GoAway");
        // The tween ends at 3 s while FallWring runs from 1 s to 9 s. FallUp follows, then idle at
        // 10.5 s.
        transform.DOMoveX(OculistCabinetController.Instance.PatientsFinishPosition, 3f);
        yield return new WaitForSeconds(1f);
        GetComponent<Animator>().Play("FallWring");
        yield return new WaitForSeconds(8f);
        GetComponent<Animator>().Play("FallUp");
        yield return new WaitForSeconds(1.5f);
        GetComponent<Animator>().Play("PatientsIdle");
    }

    public void ExitFromCabinet()
	{
        GetComponent<Animator>().SetFloat("Speed", 1);
        GetComponent<Animator>().speed = 1;
        // Eye tracking is enabled before the target is set, so the eyes follow the doors during
        // the walk out.
        CanLookAtTarget(true);
        Eyes.target = OculistCabinetController.Instance.Doors;
        transform.rotation = Quaternion.Euler(transform.rotation.x, -180f, 0);
        GetComponent<Animator>().SetTrigger("Go");
        AudioController.PlaySoundLoop("Shagi");
        transform.DOMoveX(OculistCabinetController.Instance.PatientsStartPosition, 3f).SetEase(Ease.Linear).OnComplete(() => 
        {
            OculistCabinetController.Instance.Doors.GetComponent<Animator>().SetTrigger("Close");
            DOVirtual.DelayedCall(1f, () =>
            {
                // A missing "FirstStartGame" key sends the player to the Cabinet scene, otherwise
                // to WaitingRoom. The phone sound plays in either case.
                if (!PlayerPrefs.HasKey("FirstStartGame"))
                {
                    SceneLoader.Instance.SwitchToScene(Scenes.Cabinet, SceneLoader.TransitionMethod.Default);
                }
                else
                {
                    SceneLoader.Instance.SwitchToScene(Scenes.WaitingRoom, SceneLoader.TransitionMethod.Default);
                }
                AudioController.PlaySound("phone");
            });
        });
	}

    public void SetStartState()
    {
        // The two-argument Vector3 constructor keeps y and sets z to 0.
        transform.position = new Vector3(OculistCabinetController.Instance.PatientsFinishPosition, transform.position.y);
        GetComponent<Animator>().Play("PatientIdleEyeOpen");
    }

    void Stay()
	{ 
        // Only the first call changes the flag. Later calls do nothing.
        if (!IsAimStarted)
		{
            IsAimStarted = true;
            
        }
	}

    void CanLookAtTarget(bool can)
	{
        Eyes.CanLookAtTarget = can;
	}
    public void ChangeLookingTarget(Transform target)
    {
        Eyes.target = target;
    }
    public void SetHalfDisabled()
    {
        HalfUP.enabled = false;
        HalfDown.enabled = false;
    }
}
