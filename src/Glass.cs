/*
 * Drags a glasses or lens sprite with the mouse, shifting it left and scaling it up while held. It
 * snaps onto any collider tagged "Patient" under its position. If released away from the patient,
 * `Update` eases it back to `point` and it scales down. The static `isDrag` is false while an item
 * is held and true otherwise, so other scripts can read it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Glass : MonoBehaviour
{
    /// <summary>
    /// Static, so every `Glass` shares it; each instance's `Start` sets it back to true.
    /// </summary>
    public static bool isDrag;
    public Transform point;

    private bool isBack;
    private float backLerp;
    private RaycastHit2D hit;
    private bool isPatient;

    private float positionLerp;
    // Start is called before the first frame update
    void Start()
    {
        isDrag = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isBack)
        {
            // `backLerp` reaches 1 after 0.6 s. Each frame lerps from the current position rather
            // than the start, so the return eases out and lands exactly on `point` once `backLerp`
            // is 1.
            backLerp += Time.deltaTime / 0.6f;
            gameObject.transform.position = new Vector3(Mathf.Lerp(transform.position.x, point.position.x, backLerp),
                                                        Mathf.Lerp(transform.position.y, point.position.y, backLerp),
                                                        1);
        }
    }

    private void OnMouseDrag()
    {
        Debug.Log("Hit");
        isPatient = false;
        isBack = false;
        isDrag = false;
        backLerp = 0;
        // The left offset grows from 0 to 3 units over 0.6 s of dragging, since `Mathf.Lerp`
        // clamps t; for example after 0.3 s it is 1.5 units.
        positionLerp += Time.deltaTime / 0.6f;

        gameObject.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x - Mathf.Lerp(0, 3, positionLerp),
                                                                 Camera.main.ScreenToWorldPoint(Input.mousePosition).y,
                                                                 1);

        // "Lense"-tagged items use larger scales (350 held, 150 released) than other items (150
        // held, 45 released).
        if (gameObject.transform.tag == "Lense")
            transform.DOScale(350, 1);
        else
            transform.DOScale(150, 1);

        // A zero-direction raycast only checks the collider at the item's own position.
        hit = Physics2D.Raycast(gameObject.transform.position, Vector2.zero, 100);
        if (hit.collider != null)
        {
            if (hit.transform.tag == "Patient")
            {
                gameObject.transform.position = hit.transform.position;
                isPatient = true;
            }
        }
    }

    private void OnMouseUp()
    {
        // Releasing over the patient leaves the item snapped there, with `isDrag` still false.
        if (isPatient == false)
        {
            isDrag = true;
            isBack = true;
            positionLerp = 0;
            if (gameObject.transform.tag == "Lense")
                transform.DOScale(150, 1);
            else
                transform.DOScale(45, 1);
        }
    }

    IEnumerator GlassDelete()
    {
        // Waits 2 s, slides the item to x = 15 over one second, then destroys it as that slide
        // ends.
        yield return new WaitForSeconds(2);
        transform.DOMoveX(15, 1);
        isDrag = true;
        Destroy(gameObject, 1);
    }
}
