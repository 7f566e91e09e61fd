/*
 * Handles one selectable lens, pair of glasses or cyber lens for the patient. On difficulty 1 a
 * click tweens the item onto the patient's eye position and turns on per-frame `Hit` checks; on
 * difficulty 2 the item is dragged and checked each drag frame. When `Hit` finds the "Patient"
 * tag, `PatientChooiceLense` shows a matching overlay. If the object's name equals
 * `GlassController.instance.nameGlass`, the level ends through `Done` or `DoneCyber`; otherwise
 * `GlassDelete` removes the item and reopens selection. The static `isCanMove` and `isDrag` are
 * shared by every instance, so only one item is in play at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FenveFen;
using DG.Tweening;

public class Lense : MonoBehaviour
{
    public static bool isDrag;
    public static bool isCanMove;
    public Transform point;
    private float backLerp;
    private float positionLerp;

    private RaycastHit2D hit;

    private bool isBack;
    private bool isPatient;
    private bool isHitActive;
    /// <summary>
    /// Set once this item starts being rejected and never cleared here, so a wrong item is sent
    /// away only once.
    /// </summary>
    private bool isOneDelete;
    private bool isDone;
    private bool isConnection;
    /// <summary>
    /// True until this item's overlay has been shown; `GlassDelete` sets it back so a later
    /// placement shows the overlay again.
    /// </summary>
    private bool isOneConnected = true;
    private bool isOneDone = true;

    // Start is called before the first frame update
    void Start()
    {
        // Every instance resets these shared flags, so the scene starts with selection open.
        isCanMove = true;
        isDrag = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isBack)
        {
            backLerp += Time.deltaTime / 0.6f;
            gameObject.transform.position = new Vector3(Mathf.Lerp(transform.position.x, point.position.x, backLerp),
                                                        Mathf.Lerp(transform.position.y, point.position.y, backLerp),
                                                        1);
        }

        // On difficulty 1 the item moves by tween, so `Hit` polls every frame until the tween
        // brings it over the patient's collider.
        if (isHitActive)
            Hit();
    }

    private void OnMouseDown()
    {
        AudioController.PlaySound("knopka");
        if (name == "LenseCyber") 
        {
            // The cyber lens is usable only when the "CyberLens" key exists in `PlayerPrefs`;
            // otherwise the purchase panel opens.
            if (PlayerPrefs.HasKey("CyberLens")) 
            {
                if (DifficultyController.instance.difficulty == 1 && isCanMove)
                {
                    if (gameObject.transform.tag == "Lense")
                        transform.DOScale(0.8f, 1);
                    else
                        transform.DOScale(0.7f, 1);
                    // The tween target is the same point `Hit` snaps to, so clicked and dragged
                    // items end in the same place.
                    transform.DOMove(PatientChooiceLense.instance.GetEasePos(), 1);
                    isHitActive = true;
                    isDrag = false;
                    isCanMove = false;
                }
            }
            else 
            {
                UIBuyController.instance.PanelShow();
            }
        }
        else 
        {
            if (DifficultyController.instance.difficulty == 1 && isCanMove)
            {
                if (gameObject.transform.tag == "Lense")
                    transform.DOScale(0.8f, 1);
                else
                    transform.DOScale(0.7f, 1);
                transform.DOMove(PatientChooiceLense.instance.GetEasePos(), 1);
                isHitActive = true;
                isDrag = false;
                isCanMove = false;
            }
        }
    }

    private void OnMouseDrag()
    {
        // Uses the same cyber-lens ownership gate as the click path.
        if (DifficultyController.instance.difficulty == 2 && isCanMove && (name != "LenseCyber" || PlayerPrefs.HasKey("CyberLens")))
        {
            isPatient = false;
            isBack = false;
            isDrag = false;
            backLerp = 0;
            // The left offset grows from 0 to 3 units over 0.6 s of drag; for example after 0.3 s
            // it is 1.5 units.
            positionLerp += Time.deltaTime / 0.6f;

            gameObject.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x - Mathf.Lerp(0, 3, positionLerp),
                                                                 Camera.main.ScreenToWorldPoint(Input.mousePosition).y,
                                                                 1);

            if (gameObject.transform.tag == "Lense")
                transform.DOScale(0.8f, 1);
            else
                transform.DOScale(0.7f, 1);
            Hit();
        }
    }

    private void OnMouseUp()
    {
        if (DifficultyController.instance.difficulty == 2)
        {
            // Only a drop away from the patient sends the item back; a drop on the patient keeps
            // it locked there.
            if (isPatient == false)
            {
                isDrag = true;
                isBack = true;
                positionLerp = 0;
                if (gameObject.transform.tag == "Lense")
                    transform.DOScale(0.4f, 1);
                else
                    transform.DOScale(0.3f, 1);
            }
        }
    }

    private void Hit()
    {
        // A zero-direction raycast only checks the collider at the item's own position.
        hit = Physics2D.Raycast(gameObject.transform.position, Vector2.zero, 100);
        if (hit.collider != null)
        {
            if (hit.transform.tag == "Patient")
            {
                // Snaps to the eye position on every hit, overriding any tween or drag in
                // progress.
                gameObject.transform.position = PatientChooiceLense.instance.GetEasePos();
                isCanMove = false;

                // The overlay takes this object's `SpriteRenderer` colour, then the item's own
                // sprite is hidden so only the overlay shows.
                if (isOneConnected)
                {
                    AudioController.PlaySound("ZvykZaleta");
                    if (gameObject.transform.tag == "Lense")
                        PatientChooiceLense.instance.SetColorLense(gameObject.GetComponent<SpriteRenderer>().color);
                    else if (gameObject.transform.tag == "CyberLens")
                        PatientChooiceLense.instance.SetCyberLens();
                    else
                        PatientChooiceLense.instance.SetColorGlass(gameObject.GetComponent<SpriteRenderer>().color);
                    gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    isOneConnected = false; 
                }
                isPatient = true;
               
                // The cyber path has no `isOneDone` guard, but `isDone` alone stops it from
                // starting twice.
                if (name == GlassController.instance.nameGlass)
                {
                    if (isDone == false)
                    {
                        if (GlassController.instance.nameGlass == "LenseCyber")
                            StartCoroutine(DoneCyber());
                        else if (isOneDone == true)
                        {
                            StartCoroutine(Done());
                            isOneDone = false;
                        }
                        isDone = true;
                    }
                }
                else
                {
                    if (isOneDelete == false)
                    {
                        isConnection = false;
                        StartCoroutine(GlassDelete());
                        isOneDelete = true;
                    }
                }
            }
        }
    }

    IEnumerator GlassDelete()
    {
        AudioController.PlaySound("ZvykZaleta");
        // `Random.Range` with ints excludes the upper bound, so this plays "hp-24" or "hp-25". The
        // value `PlaySound` returns is used as the wait, plus 0.5 s.
        float delay = AudioController.PlaySound("hp-" + Random.Range(24, 26));
        yield return new WaitForSeconds(delay + 0.5f);
        // Slides the item away to x = 30, re-shows its sprite and hides the matching overlay.
        gameObject.transform.DOMoveX(30, 1);
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        if (gameObject.transform.tag == "Lense")
            PatientChooiceLense.instance.LenseHide();
        else if (gameObject.transform.tag == "CyberLens")
            PatientChooiceLense.instance.CyberLensHide();
        else
            PatientChooiceLense.instance.GlassHide();

        AudioController.PlaySound("ZvykZaleta");
        // Reopens selection for all items, and clearing `isHitActive` stops the difficulty-1
        // polling.
        isDrag = true;
        isCanMove = true;
        isHitActive = false;
        isOneConnected = true;
    }

    IEnumerator Done()
    {
        // Stores "Final" as the cabinet state before the scene switch.
        BufferManager.SetVar(BufferManager.Vars.CabinetState, "Final");
        float delay = AudioController.PlaySound("hp-27");
        AudioController.PlaySound("Yspeshno vupolneno");
        ManagerWinLevel.instance.PanelShow();
        yield return new WaitForSeconds(delay + 1);
        SceneLoader.Instance.SwitchToScene(Scenes.OculistCabinet);
    }

    IEnumerator DoneCyber()
    {
        BufferManager.SetVar(BufferManager.Vars.CabinetState, "Final");
        float delay = AudioController.PlaySound("hp-44");
        yield return new WaitForSeconds(delay + 1);
        SceneLoader.Instance.SwitchToScene(Scenes.CyberneticEye);
    }
}
