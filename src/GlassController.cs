/*
 * Picks a lens for the glasses scene and shows the patient model that matches the stored patient
 * type. Awake chooses a random glass name, and SetCyberLens switches it to the last one. Start
 * moves the glass panel 2 units in from the view's left edge.
 */
using UnityEngine;

public class GlassController : MonoBehaviour
{
    public static GlassController instance;

    public GameObject panelGlass;

    public GameObject[] patients;

    public GameObject[] glass;

    public string nameGlass;

    public int randomGlass;

    private void Awake()
    {
        if (PlayerPrefs.HasKey("CyberLens"))
        {
            // With the CyberLens key present, any glass can be chosen, including the last.
            randomGlass = Random.Range(0, glass.Length);
            nameGlass = glass[randomGlass].name;
        }
        else
        {
            // The upper bound is exclusive, so the last glass is left out. With four glasses, only
            // indices 0 to 2 can be picked.
            randomGlass = Random.Range(0, glass.Length - 1);
            nameGlass = glass[randomGlass].name;
        }
        instance = this;
    }

	private void Start()
	{
		PatientActive();
		panelGlass.transform.position = new Vector2(AnchorManager.instance.OrthographicBounds(Camera.main).min.x + 2f, panelGlass.transform.position.y);
	}

	private void Update()
	{
	}

	private void PatientActive()
	{
		string patientType = (string)BufferManager.GetVar(BufferManager.Vars.PatientType);
		for (int i = 0; i < patients.Length; i++)
		{
			// Only patients named as the buffered type followed by "Lense" are activated, and the
			// rest are left as they are.
			if (patients[i].name == patientType + "Lense")
			{
				patients[i].SetActive(true);
			}
		}
	}

	public void SetCyberLens()
	{
		nameGlass = glass[glass.Length - 1].name;
	}
}
