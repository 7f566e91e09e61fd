/*
 * Drives a draggable dropper that kills bacteria of its own colour. Every frame Hit probes the
 * point under the nozzle. On a match it bumps that colour's counter in ReagentsManager, plays the
 * burn animation and destroys the target; a wrong target only plays a reaction. In difficulty 2
 * the player drags the reagent freely. In difficulty 1 a hit starts Back, which returns the
 * reagent, blocks scoring for two seconds and may ask ReagentsManager for a new tray once a colour
 * reaches three hits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Reagent : MonoBehaviour
{
    public enum NameReagent
    {
        Green,
        Blue,
        Red
    }
    /// <summary>
    /// Hides the inherited Object.name, which is why Back reads gameObject.name for the object's
    /// own name.
    /// </summary>
    public NameReagent name;
    public ControllerDripEye dripEye;

    public Transform nozzle;
    public Transform point;
 
    private float positionLerp;
    private float rotationLerp;
    private float backLerp;
    /// <summary>
    /// Static, so one flag is shared by every Reagent. When Back sets it, each instance heads
    /// toward its own point, and any drag clears it for all of them. Start resets it.
    /// </summary>
    public static bool isBack;
    public GameObject tray;
    RaycastHit2D hit;
    /// <summary>
    /// Gate for scoring: while it is false, matching hits are ignored. Only difficulty 1 clears it,
    /// and the end of Back restores it.
    /// </summary>
    bool isOne;

    void Start()
    {
        isBack = false;
        isOne = true;
    }

    void Update()
    {
        // Lerps from the current position with a growing t, so the move eases in and lands exactly
        // on point once backLerp reaches 1, 0.2 s after it was reset.
        if(isBack)
        {
            backLerp += Time.deltaTime / 0.2f;
            gameObject.transform.position = new Vector2(Mathf.Lerp(transform.position.x, point.position.x, backLerp), Mathf.Lerp(transform.position.y, point.position.y, backLerp));
            gameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        }
        Hit();
    }

    void OnMouseDrag()
    {
        if (DifficultyController.instance.difficulty == 2)
        {
            isBack = false;
            backLerp = 0f;
            // Mathf.Lerp clamps t to 1, so after 0.6 s of dragging the reagent sits 1 unit left of
            // and 1 unit above the cursor, tilted 130 degrees.
            positionLerp += Time.deltaTime / 0.6f;
            rotationLerp += Time.deltaTime / 0.6f;
            gameObject.transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x - Mathf.Lerp(0f, 1f, positionLerp), Camera.main.ScreenToWorldPoint(Input.mousePosition).y + Mathf.Lerp(0f, 1f, positionLerp));
            gameObject.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(0f, 130f, rotationLerp));
        }
    }

    void Hit()
    {
        // A zero direction makes this a point test: it returns the collider under the nozzle, if
        // there is one.
        hit = Physics2D.Raycast(nozzle.position, Vector2.zero, 100f);
        if(hit.collider != null)
        {
            // Objects tagged Mocu never trigger a reaction from a reagent.
            if (!hit.transform.tag.Equals("Mocu"))
            {
                if (name == NameReagent.Green)
                {
                    // In difficulty 2 the target is forced to this reagent's colour and the hit is
                    // compared by tag. Otherwise the object's name is compared with whatever name
                    // BacteriumsManager holds.
                    if (DifficultyController.instance.difficulty == 2)
                    {
                        BacteriumsManager.instance.bacteriumName = "BacteriumGreen";
                    }
                    if ((DifficultyController.instance.difficulty == 2 ? hit.transform.tag : hit.transform.name) == BacteriumsManager.instance.bacteriumName)
                    {
                        if (isOne == true)
                        {
                            AudioController.PlaySound("drop");
                            ReagentsManager.instance.counterGreen++;
                            ReagentsManager.instance.ParticlePlay(hit.transform, Color.green);
                            hit.transform.GetComponent<Animator>().SetBool("isBurn", true);
                            // Disabling the collider stops the point test from finding the same
                            // bacterium again during the second before it is destroyed.
                            hit.transform.GetComponent<CircleCollider2D>().enabled = false;
                            Destroy(hit.transform.gameObject, 1f);
                            dripEye.counterBacterium += 1;
                            // Only difficulty 1 sends the reagent back and closes the gate. In
                            // difficulty 2 isOne stays true, so one drag can clear several
                            // bacteria.
                            if (DifficultyController.instance.difficulty == 1)
                            {
                                StartCoroutine(Back());
                                isOne = false;
                            }
                        }
                    }
                    else
                    {
                        // This branch runs on every frame the nozzle stays over a bacterium that
                        // doesn't match.
                        hit.transform.GetComponent<Animator>().SetBool("isFun", true);
                        StartCoroutine(dripEye.StopFun(hit.transform.GetComponent<Animator>()));
                    }
                }
                if (name == NameReagent.Red)
                {
                    if (DifficultyController.instance.difficulty == 2)
                    {
                        BacteriumsManager.instance.bacteriumName = "BacteriumRed";
                    }
                    if ((DifficultyController.instance.difficulty == 2 ? hit.transform.tag : hit.transform.name) == BacteriumsManager.instance.bacteriumName)
                    {
                        if (isOne == true)
                        {
                            AudioController.PlaySound("drop");
                            ReagentsManager.instance.counterRed++;
                            ReagentsManager.instance.ParticlePlay(hit.transform, Color.red);
                            hit.transform.GetComponent<Animator>().SetBool("isBurn", true);
                            hit.transform.GetComponent<CircleCollider2D>().enabled = false;
                            Destroy(hit.transform.gameObject, 1f);
                            dripEye.counterBacterium += 1;
                            if (DifficultyController.instance.difficulty == 1)
                            {
                                StartCoroutine(Back());
                                isOne = false;
                            }
                        }
                    }
                    else
                    {
                        hit.transform.GetComponent<Animator>().SetBool("isFun", true);
                        StartCoroutine(dripEye.StopFun(hit.transform.GetComponent<Animator>()));
                    }
                }
                // Same steps as the green branch, with the blue counter and cyan particles.
                if (name == NameReagent.Blue)
                {
                    if (DifficultyController.instance.difficulty == 2)
                    {
                        BacteriumsManager.instance.bacteriumName = "BacteriumBlue";
                    }
                    if ((DifficultyController.instance.difficulty == 2 ? hit.transform.tag : hit.transform.name) == BacteriumsManager.instance.bacteriumName)
                    {
                        if (isOne == true)
                        {
                            AudioController.PlaySound("drop");
                            ReagentsManager.instance.counterBlue++;
                            ReagentsManager.instance.ParticlePlay(hit.transform, Color.cyan);
                            hit.transform.GetComponent<Animator>().SetBool("isBurn", true);
                            hit.transform.GetComponent<CircleCollider2D>().enabled = false;
                            Destroy(hit.transform.gameObject, 1f);
                            dripEye.counterBacterium += 1;
                            if (DifficultyController.instance.difficulty == 1)
                            {
                                StartCoroutine(Back());
                                isOne = false;
                            }
                        }
                    }
                    else
                    {
                        hit.transform.GetComponent<Animator>().SetBool("isFun", true);
                        StartCoroutine(dripEye.StopFun(hit.transform.GetComponent<Animator>()));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits 1 s after the hit, then rotates upright over 1 s while Update pulls the reagent to
    /// point. After a second wait it reopens the gate and lets ControllerDripEye move reagents
    /// again.
    /// </summary>
    public IEnumerator Back()
    {
        yield return new WaitForSeconds(1f);
        backLerp = 0f;
        ReagentsManager.instance.countBacteriums += 1;
        gameObject.transform.DORotate(new Vector3(0f, 0f, 0f), 1f);
        isBack = true;
        yield return new WaitForSeconds(1f);
        isOne = true;
        ControllerDripEye.instance.isCanReagentMove = true;
        // Checks all three counters, not just this reagent's. Moving a counter from 3 to 4 makes
        // SetRandomTray run once per colour: the third green hit leaves counterGreen at 3, this
        // call fires, and the counter becomes 4.
        if (ReagentsManager.instance.counterGreen == 3)
        {
            ReagentsManager.instance.SetRandomTray(gameObject.name, gameObject.tag);
            ReagentsManager.instance.counterGreen++;
        }
        if (ReagentsManager.instance.counterRed == 3)
        {
            ReagentsManager.instance.SetRandomTray(gameObject.name, gameObject.tag);
            ReagentsManager.instance.counterRed++;
        }
        if (ReagentsManager.instance.counterBlue == 3)
        {
            ReagentsManager.instance.SetRandomTray(gameObject.name, gameObject.tag);
            ReagentsManager.instance.counterBlue++;
        }
    }
}
