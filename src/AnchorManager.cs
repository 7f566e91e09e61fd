/*
 * Keeps a static reference to the most recently awakened instance and computes the world-space
 * area an orthographic camera shows.
 */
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
        var screenAspect = (float)Screen.width / Screen.height;
        var cameraHeight = camera.orthographicSize * 2;
        // The bounds are centred on the camera with zero depth; for example, size 5 at 16:9 gives
        // 10 high by about 17.8 wide.
        var bounds = new Bounds(camera.transform.position, new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
        return bounds;
    }
}
