using UnityEngine;

public class LiftPatients : MonoBehaviour
{
    public static LiftPatients instance;
    public GameObject[] patients;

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
        string a = (string)BufferManager.GetVar(BufferManager.Vars.PatientType);
        int r = Random.Range(0, patients.Length);
        if (patients[r].name == a)
            r = patients.Length - 1;
        for (int i = 0; i < patients.Length; i++)
        {
            if (r == i)
                patients[i].SetActive(true);
            else
                patients[i].SetActive(false);
        }
    }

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
