/*
 * Plays the menu's opening sequence. Start sets the looping music at 0.4 volume and runs a
 * coroutine. The coroutine zooms the camera based on aspect ratio, opens the door, walks the
 * patient in with footstep sounds, closes the door, and has the doctor look at the patient and
 * then at the pointer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using FenveFen;

public class MainMenuController : MonoBehaviour
{
    public Animator doorAnim;
    public Animator doctorAnim;
    public GameObject patient;
    public GameObject pointer;
    public GameObject nameEyeDoctor;

    string BackMusic = "Kid lounge 1 Loop";

    void Start()
    {
        AudioController.PlayMusic(BackMusic);
        AudioController.SetMusicVolume(0.4f);
        StartCoroutine(StartCartoon());
    }

    void Update()
    {
        
    }

    IEnumerator StartCartoon()
    {
        // These branches only print a ratio label. The zoom choice is made separately below.
        print(Camera.main.aspect);
        if (Camera.main.aspect >= 1.7f)
        {
            print("16:9");
        }
        else if (Camera.main.aspect.Equals(1.6f))
        {
            print("16:10");
        }
        else if (Camera.main.aspect > 1.6f)
        {
            print("5:3");
        }
        else if (Camera.main.aspect >= 1.5f)
        {
            print("3:2");
        }
        else
        {
            print("4:3");
        }
        int aspectHundredths = (int)(Camera.main.aspect * 100);
        // Hundredths are truncated. 4:3 gives 1.333 → 133, inside 130–140, so orthographic size 7.
        // 16:9 gives 1.777 → 177, so size 5.
        if (aspectHundredths == 133 || aspectHundredths <= 140 && aspectHundredths >= 130)
        {
            Camera.main.DOOrthoSize(7, 3f);
        }
        else
        {
            Camera.main.DOOrthoSize(5, 3f);
        }
        // Runs along with the 3-second zoom. The coroutine resumes after 2 seconds, before both
        // tweens finish.
        Camera.main.transform.DOMove(new Vector3(0, 0, -10), 3f);
        yield return new WaitForSeconds(2);
        nameEyeDoctor.transform.DOMoveY(3.44f, 1.0f, false);
        doorAnim.SetTrigger("FastOpen");
        yield return new WaitForSeconds(0.5f);
        patient.GetComponent<Animator>().SetFloat("Speed", 1);
        patient.GetComponent<Animator>().speed = 1;
        patient.transform.DOMoveX(-0.3f, 2.5f).SetEase(Ease.Linear);

        AudioController.PlaySoundLoop("Shagi");
        yield return new WaitForSeconds(0.7f);
        doorAnim.SetTrigger("Close");
        // Delayed so the door sound plays 0.9 seconds after the close trigger.
        DOVirtual.DelayedCall(0.9f, delegate()
        {
            AudioController.PlaySound("Xlop");
        });
        yield return new WaitForSeconds(1.8f);
        doctorAnim.SetBool("isHeadUp", true);
        // The eyes follow the patient for one second, then switch to the pointer.
        EYES.instance.target = patient.transform;
        patient.GetComponent<Animator>().Play("PatientsIdle");
        AudioController.StopSound("Shagi");
        yield return new WaitForSeconds(1.0f);
        EYES.instance.target = pointer.transform;
        doctorAnim.SetBool("isHeadUp", false);

        doctorAnim.Play("pepa_zastolom");
    }
}
