/*
 * Drives the character's animation in the eye-chart minigame, with one sequence per chart row.
 * Each ShowRowN starts a RowX coroutine. RowX plays a clip, switches the row bool, has the
 * character talk over a voice line, and then raises the event that shows the symbol panel.
 * SelectSymbolController calls SetRowAnim, which stops the running row sequence before starting
 * the next one, so rowCoroutine must hold the last sequence started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PeppaControllerCheckEyes : MonoBehaviour
{
    public static PeppaControllerCheckEyes instance;

    public Animator anim;

    /// <summary>
    /// Holds the last row sequence; Start fills it so that SetRow always has a sequence to stop.
    /// </summary>
    private IEnumerator rowCoroutine;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        rowCoroutine = Row1();
    }

    void Update()
    {

    }

    public void IdlePlay()
    {
        anim.SetBool("isRow1", false);
    }

    public void ShowRow1()
    {
        rowCoroutine = Row1();
        StartCoroutine(rowCoroutine);
    }

    public void ShowRow2()
    {

        rowCoroutine = Row2();
        StartCoroutine(rowCoroutine);
    }

    public void ShowRow3()
    {

        rowCoroutine = Row3();
        StartCoroutine(rowCoroutine);
    }
    public void ShowRow4()
    {

        rowCoroutine = Row4();
        StartCoroutine(rowCoroutine);
    }
    public void ShowRow5()
    {
        rowCoroutine = Row5();
        StartCoroutine(rowCoroutine);
    }

    /// <summary>
    /// Plays anim_clip and can first wait for current sounds to end. It then sets anim_bool and
    /// waits for the next state's length, talks over snd_name, and raises EVENT_ON_PANELSYMBOL_SHOW
    /// when the line ends.
    /// </summary>
    IEnumerator RowX(string anim_clip, string anim_bool, bool wait_before_bool = true,
                     string snd_name = "hp-15")
    {
        anim.Play(anim_clip);
        if(wait_before_bool)
            yield return new WaitForSeconds(AudioController.GetSoundsEndTime());
        anim.SetBool(anim_bool, true);
        // Reads the next state on layer 0 right after the bool is set, so the wait follows the
        // transition that the bool starts.
        yield return new WaitForSeconds(anim.GetNextAnimatorStateInfo(0).length);
        anim.SetBool("isTalk", true);
        AudioController.Release();
        float delay = AudioController.PlaySound(snd_name);
        yield return new WaitForSeconds(delay);
        EventManager.TriggerEvent(MyEventType.EVENT_ON_PANELSYMBOL_SHOW);
        anim.SetBool("isTalk", false);
    }
    IEnumerator Row1()
    {
        // Row 1 skips the wait for earlier sounds.
        return RowX("Row1", "isRow1", false);
    }
    IEnumerator Row2()
    {
        return RowX("Talk2", "isRow2");
    }
    IEnumerator Row3()
    {
        return RowX("Talk3", "isRow3");
    }

    IEnumerator Row4()
    {
        return RowX("Talk4", "isRow4");
    }

    IEnumerator Row5()
    {
        return RowX("Talk5", "isRow5");
    }

    /// <summary>
    /// Stops every running row sequence and leaves the character talking; SelectSymbolController
    /// calls it when rowNumber reaches 6.
    /// </summary>
    public void SetTalk()
    {
        StopAllCoroutines();
        anim.Play("Row5Talk");
        anim.SetBool("isRow5", false);
        anim.SetBool("isTalk", true);
    }
    public void SetRowAnim(int number)
    {
        StartCoroutine(SetRow(number));
    }

    IEnumerator SetRow(int number)
    {
        // A zero wait delays the switch by one frame.
        yield return new WaitForSeconds(0f);
        StopCoroutine(rowCoroutine);
        // Numbers outside 1 to 5 stop the current sequence and start no new one.
        switch (number)
        {
            case 1: ShowRow1();
                break;
            case 2:
                ShowRow2();
                break;
            case 3:
                ShowRow3();
                break;
            case 4:
                ShowRow4();
                break;
            case 5:
                ShowRow5();
                break;
        }
    }
}
