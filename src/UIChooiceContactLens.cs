using UnityEngine;

public class UIChooiceContactLens : MonoBehaviour {

    public static UIChooiceContactLens instance;

    void Awake()
    {
        // The last instance to wake takes the static field, and other scripts reach it through
        // that field.
        instance = this;
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
