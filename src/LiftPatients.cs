/*
 * Picks one patient object at random to show in the lift, avoiding the one whose name matches the
 * `PatientType` stored in `BufferManager`, and hides the others.
 */
using UnityEngine;

public class LiftPatients : MonoBehaviour
{
    public static LiftPatients instance;
    public GameObject[] patients;

    /// <summary>
    /// Set in `Awake` so other scripts can use `instance` from their `Start`.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ActivatePatients();
    }

    private void ActivatePatients()
    {
        string patientType = (string)BufferManager.GetVar(BufferManager.Vars.PatientType);
        int activeIndex = Random.Range(0, patients.Length);
        // When the random pick is the stored patient, the last entry is used instead; for example
        // with 5 patients and a matching pick of 2, index 4 is shown.
        if (patients[activeIndex].name == patientType)
            activeIndex = patients.Length - 1;
        for (int i = 0; i < patients.Length; i++)
        {
            if (activeIndex == i)
                patients[i].SetActive(true);
            else
                patients[i].SetActive(false);
        }
    }

    /// <summary>
    /// Hides every patient, with no random choice.
    /// </summary>
    public void DeactivatePatients()
    {
        for (int i = 0; i < patients.Length; i++)
            patients[i].SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
