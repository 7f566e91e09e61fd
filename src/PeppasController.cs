/*
 * Plays the opening cutscene: the camera zooms in, the character speaks two lines, answers a
 * ringing phone, speaks a third line, and runs off before the next scene loads. Start also stores
 * CabinetState as "Start", which makes the cabinet scene run its entry sequence later. The static
 * ManagerMiniGame.isStrtCorridor flag alternates the destination, so successive runs go to
 * Corridor and Lift in turn. Update keeps sound volume at full and hides or shows the case and
 * phone objects according to two public flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using FenveFen;
using RateMePlugin;

public class PeppasController : MonoBehaviour
{

    public static PeppasController instance;

    //Configs
    public Animator camerasAnimator;
    public Animator phonesAnimator;

    //Vars

    float timeCounterTalking = 0f;

    public bool isHideCase;
    public bool isHidePhone;
    public GameObject caseHide;
    public GameObject phoneHide;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        StartCoroutine(Peppa());
        BufferManager.SetVar(BufferManager.Vars.CabinetState, "Start");
    }

    void Update()
    {
        // This runs every frame, so any other sound volume set elsewhere is overwritten by the
        // next frame.
        AudioController.SetSoundsVolume(1f);
        // caseHide is only ever hidden here and is never reactivated by this code.
        if (isHideCase == true)
        {
            caseHide.SetActive(false);
        }
        // phoneHide follows isHidePhone in both directions on every frame.
        if (isHidePhone == true)
        {
            phoneHide.SetActive(false);
        }
        else
        {
            phoneHide.SetActive(true);
        }
    }

    IEnumerator Peppa()
    {
        yield return new WaitForSeconds(0.5f);
        camerasAnimator.SetTrigger("Zoom");
        yield return new WaitForSeconds(1f);
        gameObject.GetComponent<Animator>().SetBool("isTalking", true);
        float delay = AudioController.PlaySound("hp-2");
        yield return new WaitForSeconds(delay);
        gameObject.GetComponent<Animator>().SetBool("isTalking", false);
        // The zero wait gives the animator one frame with isTalking false before it is set true
        // again.
        yield return new WaitForSeconds(0f);
        gameObject.GetComponent<Animator>().SetBool("isTalking", true);
        delay = AudioController.PlaySound("hp-3");
        yield return new WaitForSeconds(delay);
        gameObject.GetComponent<Animator>().SetBool("isTalking", false);
        yield return new WaitForSeconds(1f);
        AudioController.PlaySoundLoop("phone");
        phonesAnimator.SetBool("isCall", true);
        yield return new WaitForSeconds(1f);
        phonesAnimator.SetBool("isCall", false);
        AudioController.StopSound("phone");
        AudioController.PlaySoundLoop("Shagi");
        gameObject.GetComponent<Animator>().SetBool("isCallAnswer", true);
        yield return new WaitForSeconds(2f);
        AudioController.StopSound("Shagi");
        delay = AudioController.PlaySound("hp-4");
        yield return new WaitForSeconds(delay);
        camerasAnimator.SetTrigger("Revert");
        gameObject.GetComponent<Animator>().SetBool("isRun", true);
        // Footsteps start 1.4 s into the run without holding up the coroutine.
        DOVirtual.DelayedCall(1.4f, () => { AudioController.PlaySoundLoop("Shagi"); });
        yield return new WaitForSeconds(3f);
        AudioController.StopSound("Shagi");
        // For example, with the flag false this loads Lift and sets the flag true, so the next run
        // loads Corridor.
        if (ManagerMiniGame.isStrtCorridor)
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Corridor);
            ManagerMiniGame.isStrtCorridor = false;
        }
        else
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Lift);
            ManagerMiniGame.isStrtCorridor = true;
        }
    }
}
