/*
 * Chooses a random patient type for the waiting room and shows the object whose name matches
 * `BufferManager`'s `PatientType`. The random pick is stored only on the first game start; later
 * starts reuse the buffered value.
 */
using UnityEngine;

public class PatientWaiting : MonoBehaviour
{
    public GameObject[] patients;
    private string namePatients;
    // Start is called before the first frame update
    void Start()
    {
        ChooicePatients();
        SetPatients();
    }

    private void ChooicePatients()
    {
        // Int `Random.Range` gives 0 to 4, and each value has a case, so `namePatients` is always
        // set.
        int patientIndex = Random.Range(0, 5);
        namePatients = string.Empty;
        switch(patientIndex)
        {
            case 0:
                namePatients = "Cat";
                break;
            case 1:
                namePatients = "Dog";
                break;
            case 2:
                namePatients = "Fox";
                break;
            case 3:
                namePatients = "Jiraffe";
                break;
            case 4:
                namePatients = "Racoon";
                break;
        }

        // A missing key counts as a first start; writing 2 stops later starts from replacing the
        // stored type.
        if (PlayerPrefs.GetInt("FirstStartGame", 1) == 1)
        {
            BufferManager.SetVar(BufferManager.Vars.PatientType, namePatients);
            PlayerPrefs.SetInt("FirstStartGame", 2);
        }
    }

    private void SetPatients()
    {
        for (int i = 0; i < patients.Length; i++)
        {
            // Object names must match the stored type exactly, for example "Jiraffe".
            if (patients[i].name == (string)BufferManager.GetVar(BufferManager.Vars.PatientType))
                patients[i].SetActive(true);
            else
                patients[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
