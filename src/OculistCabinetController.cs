/*
 * Runs the eye-doctor cabinet scene as one of two scripted sequences, chosen from the CabinetState
 * value stored in BufferManager. In the entry sequence it picks and shows one of five patient
 * animals and has that patient walk in. The doctor then announces a randomly chosen minigame, and
 * that minigame's scene is loaded. When CabinetState is "Final" it plays the closing sequence
 * instead: the doctor speaks, the patient leaves and the win counter goes up. Both sequences use
 * the Patient field set by AnimalActivate, so Start activates the animal before starting either
 * coroutine. ChooseMinigame and LoadMinigame read the same ManagerMiniGame.rndMinigame index and
 * must keep the same minigame order.
 */
using System.Collections.Generic;
using UnityEngine;
using FenveFen;
using DG.Tweening;
using System.Collections;
using System;

public class OculistCabinetController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance, so other scripts can reach the scene controller through
    /// it.
    /// </summary>
    public static OculistCabinetController Instance;

    /// <summary>
    /// Start sets these to show which sequence ran: StartDebug for the entry one, FinalDebug for
    /// the final one; nothing in this class reads them.
    /// </summary>
    public bool StartDebug, FinalDebug;

    public Animator doorAnim, doctorAnim;

    public EYES PeppasEyes;

    public float PatientsStartPosition, PatientsFinishPosition;

    public Transform Doors, Patients;

    public GameObject HandPen, TablePen;

    /// <summary>
    /// The active child of Patients for the chosen animal; it stays unset if PatientType holds a
    /// name that AnimalActivate does not match.
    /// </summary>
    GameObject Patient;

    /// <summary>
    /// Static, so it keeps the last chosen minigame across scenes; 100 lies outside 0 to 4, so the
    /// first draw is always accepted.
    /// </summary>
    private static int lastMinigame = 100;

    /// <summary>
    /// Static, so it survives scene reloads; it turns false after the first Start and back to true
    /// once the final sequence runs.
    /// </summary>
    private static bool isFirstStartGameInSession = true;

    void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // SetAnimal only writes PatientType while it is still null, so an animal stored earlier is
        // kept even when this runs again.
        if (isFirstStartGameInSession)
        {
            SetAnimal();
            isFirstStartGameInSession = false;
        }

        AnimalActivate();

        // The cast expects a string; any value other than "Final", null included, runs the entry
        // sequence.
        string CabinetState = (string)BufferManager.GetVar(BufferManager.Vars.CabinetState);

        if (CabinetState == "Final")
        {
            // Lets the next Start call SetAnimal again.
            isFirstStartGameInSession = true;
            StartCoroutine(FinalCartoon());
            StartDebug = false;
            FinalDebug = true;
        }
        else
        {
            StartCoroutine(StartCartoon());
            StartDebug = true;
            FinalDebug = false;
        }
    }

    void SetAnimal()
    {
        // Range(0, 5) excludes its upper bound, so the index is 0 to 4 and each of the five names
        // can be picked.
        if (BufferManager.GetVar(BufferManager.Vars.PatientType) == null)
            BufferManager.SetVar(BufferManager.Vars.PatientType, new[] { "Cat", "Dog", "Fox", "Jiraffe", "Racoon" }[UnityEngine.Random.Range(0, 5)]);
    }

    /// <summary>
    /// Maps each patient name to a child of Patients by position: Cat 0, Dog 1, Fox 2, Jiraffe 3,
    /// Racoon 4, so the children must stay in that order.
    /// </summary>
    void AnimalActivate()
    {
        string patientType = (string)BufferManager.GetVar(BufferManager.Vars.PatientType);
        switch (patientType)
        {
            case "Cat": Patient = Patients.GetChild(0).gameObject;
                Patient.SetActive(true);
                break;
            case "Dog":
                Patient = Patients.GetChild(1).gameObject;
                Patient.SetActive(true);
                break;
            case "Fox":
                Patient = Patients.GetChild(2).gameObject;
                Patient.SetActive(true);
                break;
            case "Jiraffe":
                Patient = Patients.GetChild(3).gameObject;
                Patient.SetActive(true);
                break;
            case "Racoon":
                Patient = Patients.GetChild(4).gameObject;
                Patient.SetActive(true);
                break;
        }
    }

    IEnumerator FinalCartoon()
    {
        ManagerMiniGame.instance.counterWin++;
        ManagerMiniGame.instance.IncrementWin();
        HandPen.SetActive(false);
        TablePen.SetActive(true);
        doctorAnim.SetBool("isHeadUp", true);
        Patient.GetComponent<Patient>().SetHalfDisabled();
        Patient.GetComponent<Patient>().SetStartState();
        // The eyes follow the patient's first child while the doctor talks.
        PeppasEyes.target = Patient.transform.GetChild(0);
        yield return new WaitForSeconds(2f);
        doctorAnim.SetBool("isHeadUp", false);
        doctorAnim.SetBool("isTalk", true);
        float delay = 0;
        // Range(0, 4) gives 0 to 3, so each of the four lines has a case.
        switch (UnityEngine.Random.Range(0, 4))
        {
            case 0: delay = AudioController.PlaySound("hp-47");
                break;
            case 1: delay = AudioController.PlaySound("hp-48");
                break;
            case 2: delay = AudioController.PlaySound("hp-49");
                break;
            case 3: delay = AudioController.PlaySound("hp-50");
                break;
        }
        // Waits for the clip length returned by PlaySound plus half a second, so the next step
        // starts after the line ends.
        yield return new WaitForSeconds(delay + .5f);
        PeppasEyes.target = HandPen.transform;
        HandPen.SetActive(true);
        doctorAnim.SetBool("isTalk", false);
        Patient.GetComponent<Patient>().ExitFromCabinet();
        // The door opens one second after the patient starts leaving; this runs as a tween and
        // does not hold up the coroutine.
        DOVirtual.DelayedCall(1f, () => { doorAnim.Play("Opened"); } );
        AudioController.PlaySound("Shagi");
        PeppasEyes.target = transform.GetChild(2).transform;
        TablePen.SetActive(false);

        // True only when counterWin is exactly 1, so the rating dialogue appears after the first
        // win; for example, counterWin 2 skips it.
        if(ManagerMiniGame.instance.counterWin >= 1 && ManagerMiniGame.instance.counterWin < 2)
        {
            RateMePlugin.RateMeModule.Instance.ShowDialogue(true);
        }
    }

    /// <summary>
    /// Timeline: after 0.5 s the door opens, and 0.5 s later footsteps loop while the patient
    /// enters in one of three styles. After 0.7 s the door closes and after 1 s more the doctor
    /// looks up. 3 s later he greets, announces the minigame, and loads it 1 s after he stops
    /// talking.
    /// </summary>
    IEnumerator StartCartoon()
    {
        yield return new WaitForSeconds(0.5f);
        HandPen.SetActive(true);
        doorAnim.SetTrigger("FastOpen");
        yield return new WaitForSeconds(.5f);
        AudioController.PlaySoundLoop("Shagi");
        // Range(0, 3) gives 0 to 2, so each entry style has its own case.
        int rndEnter = UnityEngine.Random.Range(0, 3);
        switch (rndEnter)
        {
            case 0:
                Patient.GetComponent<Patient>().EnterToCabinet();
                break;
            case 1:
                Patient.GetComponent<Patient>().EnterToCabinetWithFall();
                break;
            case 2:
                Patient.GetComponent<Patient>().EnterToCabinetBackward();
                break;
            default:
                Patient.GetComponent<Patient>().EnterToCabinetWithFall();
                break;
        }
        yield return new WaitForSeconds(.7f);
        // The closing sound plays 0.5 s after the door's close trigger without delaying the
        // coroutine.
        DOVirtual.DelayedCall(.5f, () => { AudioController.PlaySound("Xlop"); });
        doorAnim.SetTrigger("Close");
        yield return new WaitForSeconds(1f);
        doctorAnim.SetBool("isHeadUp", true);
        // Stops the looping footsteps started before the patient entered.
        DOVirtual.DelayedCall(1.5f, () => { AudioController.StopSound("Shagi"); });
        PeppasEyes.target = Patient.transform.GetChild(0);
        yield return new WaitForSeconds(3f);
        float delay = AudioController.PlaySound("hp-9");
        doctorAnim.SetBool("isTalk", true);
        yield return new WaitForSeconds(delay + .5f);
        // ChooseMinigame both picks the minigame and returns the length of its announcement, which
        // the next wait uses.
        delay = ChooseMinigame();
        yield return new WaitForSeconds(delay + .5f);
        doctorAnim.SetBool("isTalk", false);
        yield return new WaitForSeconds(1f);
        LoadMinigame();
    }

    /// <summary>
    /// Stores a new minigame index on ManagerMiniGame and plays its announcement; indices 0 and 2
    /// share a line, and an index that matches no case returns 0.
    /// </summary>
    float ChooseMinigame()
    {
        float delay = 0;
        ManagerMiniGame.instance.rndMinigame = Rand();
        if (ManagerMiniGame.instance.rndMinigame == 0)
            delay = AudioController.PlaySound("hp-10");
        if (ManagerMiniGame.instance.rndMinigame == 1)
            delay = AudioController.PlaySound("hp-28");
        if (ManagerMiniGame.instance.rndMinigame == 2)
            delay = AudioController.PlaySound("hp-10");
        if (ManagerMiniGame.instance.rndMinigame == 3)
            delay = AudioController.PlaySound("hp-59");
        if (ManagerMiniGame.instance.rndMinigame == 4)
            delay = AudioController.PlaySound("hp-58");
        return delay;
    }

    /// <summary>
    /// Draws 0 to 4 until the result differs from lastMinigame, so the same minigame never comes
    /// twice in a row; for example, last 3 and draw 3 retries, then draw 1 is stored and returned
    /// as a float.
    /// </summary>
    float Rand()
    {
        int minigame = UnityEngine.Random.Range(0, 5);
        if (lastMinigame != minigame)
        {
            lastMinigame = minigame;
            return minigame;
        }
        else
        {
            return Rand();
        }
    }
    /// <summary>
    /// Switches to the scene for rndMinigame using the same index order as ChooseMinigame; without
    /// a SceneLoader it only logs a message.
    /// </summary>
    void LoadMinigame()
    {
        if (SceneLoader.Instance == null)
            print("minigame loaded");
        else
        {   
            if (ManagerMiniGame.instance.rndMinigame == 0)
                SceneLoader.Instance.SwitchToScene(Scenes.CheckEyes);
            if (ManagerMiniGame.instance.rndMinigame == 1)
                SceneLoader.Instance.SwitchToScene(Scenes.EyesDilator);
            if (ManagerMiniGame.instance.rndMinigame == 2)
                SceneLoader.Instance.SwitchToScene(Scenes.ChooiceContactLenses);
            if (ManagerMiniGame.instance.rndMinigame == 3)
                SceneLoader.Instance.SwitchToScene(Scenes.Daltonism);
            if (ManagerMiniGame.instance.rndMinigame == 4)
                SceneLoader.Instance.SwitchToScene(Scenes.BlurSymbol);
        }
    }
}
