/*
 * Drives the eye-check scene's flow from two signals: an instance flag isDandrufDone and a static
 * cure counter countCure. Update polls both each frame. The flag swaps the view to the oculist and
 * shows the table panel. The counter starts one of two coroutines, each of which waits for the
 * current sounds to end, plays a talk animation with a clip, then loads the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FenveFen;

public class MainManager : MonoBehaviour
{
    public static MainManager instance;
    public GameObject table;
    public GameObject blueBackground;
    public GameObject oculist;
    public GameObject monocleView;

    public Animator anim;

    public UITableSelect uiTableSelect;

    public bool isDandrufDone;
    /// <summary>
    /// Static, so the count survives scene reloads. Outside code advances it, and Update reacts
    /// only at 1 and 3.
    /// </summary>
    public static int countCure = 0;
    /// <summary>
    /// Makes Done start at most once for each MainManager instance.
    /// </summary>
    bool isOneDone = true;
    void Awake()
    {
        // Hidden at load and shown only once isDandrufDone is handled.
        oculist.SetActive(false);
    }
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (isDandrufDone == true)
        {
            print("isDandrufDone");
            table.SetActive(false);
            blueBackground.SetActive(false);
            oculist.SetActive(true);
            monocleView.SetActive(false);
            uiTableSelect.TableShow();
            AudioController.Release(true);
            AudioController.PlaySound("hp-14");
            // Cleared so this switch runs once per time the flag is set.
            isDandrufDone = false;
        }
        if (countCure == 1)
        {
            StartCoroutine(ReloadScene());
            // Moving to 2 stops the reload from starting again on the next frame.
            countCure++;

        }
        else if (countCure == 3)
        {
            if(isOneDone == true)
            {
                StartCoroutine(Done());
                isOneDone = false;
            }            
            // Reset to 0 even when Done was already started earlier.
            countCure = 0;
        }
    }
    IEnumerator ReloadScene()
    {
        yield return new WaitForSeconds(AudioController.GetSoundsEndTime());
        // PlaySound returns a length, which is used as the wait before going idle.
        float delay = AudioController.PlaySound("hp-22");
        anim.SetBool("isRow5", false);
        anim.Play("Row5Talk");
        uiTableSelect.PanelSymbolHide();
        CircleRotation.instance.SetScale(new Vector2(0, 0));
        yield return new WaitForSeconds(delay);
        anim.Play("Idle");
        yield return new WaitForSeconds(1);
        SceneLoader.Instance.SwitchToScene(Scenes.CheckEyes,
                SceneLoader.TransitionMethod.Default);
    }
    IEnumerator Done()
    {
        yield return new WaitForSeconds(AudioController.GetSoundsEndTime());
        float delay = AudioController.PlaySound("hp-23");
        // Stores the cabinet state before the win panel appears and the scene changes.
        BufferManager.SetVar(BufferManager.Vars.CabinetState, "Final");
        anim.Play("Row5Talk");
        uiTableSelect.PanelSymbolHide();
        CircleRotation.instance.SetScale(new Vector2(0, 0));
        ManagerWinLevel.instance.PanelShow();
        yield return new WaitForSeconds(delay);
        anim.Play("Idle");
        yield return new WaitForSeconds(1);
        SceneLoader.Instance.SwitchToScene(Scenes.OculistCabinet,
                SceneLoader.TransitionMethod.Default);
    }
}
