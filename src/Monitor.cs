using UnityEngine;

public class Monitor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnMouseDown()
    {
        ManagerRewardedVideo.instance.PlayVideo();
    }
}
