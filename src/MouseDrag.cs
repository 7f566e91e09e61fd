/*
 * Drags a tool with the mouse, turning the screen position into a world point, and shifts it left
 * by a number of screen pixels. That shift grows over the first 0.6 s of a drag, and its size
 * depends on the object's name. The static `isDrag` and `isCardio` flags, shared by all tools,
 * show whether a tool is held.
 */
using UnityEngine;
using DG.Tweening;
public class MouseDrag : MonoBehaviour
{
    public static bool isDrag;
    public static bool isCardio;

    private float positionLerp;
    private float distance = 10f;
    // Start is called before the first frame update
    void Start()
    {
        // `isCardio` starts true and stays true until a drag begins.
        isCardio = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnMouseDrag()
    {
        isCardio = false;
        isDrag = true;
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance);
        // For "Ice" the offset grows from 0 to 180 pixels over 0.6 s, so after 0.3 s it is 90
        // pixels.
        positionLerp += Time.deltaTime / 0.6f;

        // Offsets: "Ice" 180, "Aerosol" 160, "Pincers" 100, any other name 130 pixels.
        if (transform.name == "Ice")
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector2(mousePos.x - Mathf.Lerp(0, 180, positionLerp),
                                                                              mousePos.y));
        }
        else if (transform.name == "Aerosol")
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector2(mousePos.x - Mathf.Lerp(0, 160, positionLerp),
                                                                                  mousePos.y));
        }
        else if (transform.name == "Pincers")
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector2(mousePos.x - Mathf.Lerp(0, 100, positionLerp),
                                                                                  mousePos.y));
        }
        else
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector2(mousePos.x - Mathf.Lerp(0, 130, positionLerp),
                                                                                  mousePos.y));
        }
    }

    private void OnMouseUp()
    {
        // Reset so the next drag starts again with no offset.
        positionLerp = 0;
        isDrag = false;
        isCardio = true;
    }
}
