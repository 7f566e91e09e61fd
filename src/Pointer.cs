using UnityEngine;

public class Pointer : MonoBehaviour
{
    public static Transform pos;
    public static bool isFollow;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        pos = transform;
    }
}
