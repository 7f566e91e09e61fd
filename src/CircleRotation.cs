using UnityEngine;
using UnityEngine.SceneManagement;

public class CircleRotation : MonoBehaviour
{
    public static CircleRotation instance;

    private void Start()
    {
        instance = this;
    }
    
    /// <summary>
    /// Sets the position of circle
    /// </summary>
    /// <param name="pos"> position </param>
    public void SetPos(Transform pos)
    {
        gameObject.transform.position = pos.position;
    }

    /// <summary>
    /// Sets scale of circle
    /// </summary>
    /// <param name="scale"> scale</param>
    public void SetScale(Vector2 scale)
    {
        gameObject.transform.localScale = scale;
    }

    private void Update()
    {
    }
}
