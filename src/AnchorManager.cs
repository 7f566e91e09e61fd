using UnityEngine;

public class AnchorManager : MonoBehaviour
{
    public static AnchorManager instance;
    internal void Awake()
    {
        instance = this;
    }
    internal void Start()
    {
    }
    internal void Update()
    {
    }
    public Bounds OrthographicBounds(Camera camera)
    {
        var screenAspect = (float)Screen.width / (float)Screen.height;
        var h2 = camera.orthographicSize * 2;
        var bounds = new Bounds(camera.transform.position, new Vector3(h2 * screenAspect, h2, 0));
        return bounds;
    }
}
