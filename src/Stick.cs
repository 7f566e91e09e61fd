/*
 * A cleaning stick that fades away Mocu-tagged objects. In difficulty 1 a click tweens it to the
 * position ControllerDripEye gives and turns on per-frame hit checks; in difficulty 2 it follows
 * the dragged mouse and checks on each drag frame. Each frame of contact lowers the target's alpha
 * and the stick's red and blue. The target is destroyed at alpha 0.5. When the stick is that
 * dirty, Back sends it off and later pins it to point, white again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Stick : MonoBehaviour
{
    public Transform nozzle;
    public Transform point;
    private Animator animStick;
    private float positionLerp;
    private float rotationLerp;
    private float backLerp;
    private bool isBack;
    RaycastHit2D hit;
    SpriteRenderer stick;
    bool isHitActive;
    bool isSoundOne;
    bool isSoundStickOne;
    /// <summary>
    /// Cleared when the rotation check in Update matches, and while false, dragging no longer
    /// changes the tilt. Back sets it again.
    /// </summary>
    bool isClear = true;
    /// <summary>
    /// Fade rates per second of contact. From white the stick's red and blue reach 0.5 after 1.25
    /// s; a Mocu at alpha 1 drops 0.6 a second and is destroyed after about 0.83 s.
    /// </summary>
    float speedDirtStick = 0.4f;
    float speedDirtMocu = 0.6f;

    void Start()
    {
        animStick = GetComponent<Animator>();
        isSoundOne = true;
        stick = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // Pins the stick to point every frame until a click or drag clears isBack.
        if (isBack)
        {
            backLerp += Time.deltaTime / 0.6f;
            gameObject.transform.position = new Vector2(point.position.x, point.position.y);
            gameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        }

        // Unity's Quaternion equality is approximate, so rotations close to this value also match.
        if(gameObject.transform.rotation == new Quaternion(0f,0f,-0.9f,0.5f))
        {
            isClear = false;
        }

        if(isHitActive)
        {
            Hit();
        }
        if(ControllerDripEye.instance.GetDone())
        {
            gameObject.transform.DOMoveX(10f, 1f);
        }
    }

    void OnMouseDown()
    {
        if (DifficultyController.instance.difficulty == 1)
        {
            // Click-driven mode: the stick tweens to the Mocu position over 0.4 s, and from then
            // on Update calls Hit every frame.
            gameObject.transform.DOMove(new Vector2(ControllerDripEye.instance.GetMocusPos().x, ControllerDripEye.instance.GetMocusPos().y), 0.4f);
            isBack = false;
            isHitActive = true;
        }
    }

    void OnMouseDrag()
    {
        if (DifficultyController.instance.difficulty == 2)
        {
            isBack = false;
            backLerp = 0f;
            positionLerp += Time.deltaTime / 0.6f;
            rotationLerp += Time.deltaTime / 0.6f;
            gameObject.transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x - Mathf.Lerp(0f, 1f, positionLerp), Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
            if (isClear == true)
            {
                // Tilt eases to -130 degrees over 0.6 s of dragging and is held there because
                // Mathf.Lerp clamps t.
                gameObject.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(0f, -130f, rotationLerp));
            }
            Hit();
        }
    }

    void OnMouseUp()
    {
        if (DifficultyController.instance.difficulty == 2)
        {
            // Resetting here makes each new drag start with no offset and no tilt.
            positionLerp = 0f;
            rotationLerp = 0f;
        }
    }

    void Hit()
    {
        hit = Physics2D.Raycast(nozzle.position, Vector2.zero, 100f);
        if (hit.collider != null)
        {
            if (hit.collider.tag == "Mocu")
            {
                // Keeps the looping sound from restarting every frame; the flag is cleared when
                // contact ends or the Mocu is destroyed.
                if(isSoundStickOne == false)
                {
                    AudioController.PlaySoundLoop("stick");
                    isSoundStickOne = true;
                }
                animStick.Play("Stick");
                hit.collider.gameObject.GetComponent<SpriteRenderer>().color -= new Color(0f, 0f, 0f, speedDirtMocu * Time.deltaTime);
                if (hit.collider.gameObject.GetComponent<SpriteRenderer>().color.a <= 0.5f)
                {
                    if (DifficultyController.instance.difficulty == 1)
                    {
                        // Requests the next Mocu and tweens to it, so in difficulty 1 cleaning
                        // carries on without further clicks.
                        ControllerDripEye.instance.DeleteMocus();
                        gameObject.transform.DOMove(ControllerDripEye.instance.GetMocusPos(), 0.4f);
                    }
                    AudioController.StopSound("stick");
                    isSoundStickOne = false;
                    animStick.Play("None");
                    Destroy(hit.collider.gameObject);
                }
                stick.color -= new Color(speedDirtStick * Time.deltaTime, 0f, speedDirtStick * Time.deltaTime, 0f);
                // Red and blue fall at the same rate, so both cross 0.5 together.
                if (stick.color.r <= 0.5f)
                {
                    if (stick.color.b <= 0.5f)
                    {
                        StartCoroutine(Back());
                        // Nothing in this class sets isSoundOne back to true, so this sound plays
                        // once per stick.
                        if (isSoundOne == true)
                        {
                            AudioController.PlaySound("hp-32");
                            isSoundOne = false;
                        }
                    } 
                }
            }
            else
            {
                AudioController.StopSound("stick");
                isSoundStickOne = false;
            }
        }
    }

    /// <summary>
    /// Slides the stick to x = 10 over 0.5 s, then lets Update pin it to point and restores white
    /// so it can clean again.
    /// </summary>
    IEnumerator Back()
    {
        yield return new WaitForSeconds(0f);
        AudioController.StopSound("stick");
        animStick.Play("None");
        gameObject.transform.DOMoveX(10f, 0.5f);
        yield return new WaitForSeconds(0.5f);
        isBack = true;
        isClear = true;
        stick.color = new Color(1f, 1f, 1f);
        isSoundStickOne = false;
    }
}
