using System.Collections.Generic;
using UnityEngine;

public class BacteriumsManager : MonoBehaviour
{
    public static BacteriumsManager instance;

    public List<GameObject> redBacteriums;
    public List<GameObject> greenBacteriums;
    public List<GameObject> blueBacteriums;

    public string bacteriumName;

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Each Delete removes the first entry of its list. RemoveAt(0) throws if that list is already
    /// empty.
    /// </summary>
    public void DeleteRed()
    {
        redBacteriums.RemoveAt(0);
    }
    public void DeleteGreen()
    {
        greenBacteriums.RemoveAt(0);
    }
    public void DeleteBlue()
    {
        blueBacteriums.RemoveAt(0);
    }
}
