/*
 * Runs the lift ride when the component starts: Start hides Peppa's shadow, sets her to line layer
 * 4, starts the Lifting coroutine and shakes the camera. The coroutine times sounds and
 * floor-indicator moves with fixed waits, then fades to black, swaps the lift room for the
 * corridor and fades back in. A tween chain then opens the lift, walks Peppa along PepasPath and,
 * when the path ends, loads the OculistCabinet scene.
 */
using DG.Tweening;
using FenveFen;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Lift : MonoBehaviour
{
    public Transform StageIndicator;
    public Transform DoorIndicator;
    public Animator LiftAnimator;
    public Animator DoorAnimator;
    public GameObject corridor;
    public GameObject liftRoom;
    public Image FadeImage;
    public GameObject TestEventSystem;
    public Transform Peppa;
    public Vector3[] PepasPath;
    public SpriteRenderer Shadow;

    void Start()
    {
        Shadow.enabled = false;
        Peppa.GetComponent<PeppasControllerCorridor>().SetLineLayer(4);

        StartCoroutine(Lifting());
        ShakeCamera();
    }

    private void ShakeCamera()
    {
        Camera.main.DOShakePosition(1f, Vector3.up * 0.02f, 10);
    }

    IEnumerator Lifting()
    {
        float delay;
        // The value PlaySound returns is used as the wait before the looping ride sound starts.
        delay= AudioController.PlaySound("Лифт начало нов");
       
        yield return new WaitForSeconds(delay);
        AudioController.PlaySoundLoop("Лифт едет нов");
       
        yield return new WaitForSeconds(1.1f);
        AudioController.PlaySound("Индикатор этажей");

        // The stage indicator steps through four positions 1.1 seconds apart, with one indicator
        // sound per step.
        StageIndicator.localPosition = new Vector2 (-4.507f,StageIndicator.position.y);
        yield return new WaitForSeconds(1.1f);
        AudioController.PlaySound("Индикатор этажей");

        StageIndicator.localPosition = new Vector2(-3.535f, StageIndicator.position.y);
        yield return new WaitForSeconds(1.1f);
        AudioController.PlaySound("Индикатор этажей");

        StageIndicator.localPosition = new Vector2(-5.417f, 1.62f);
        yield return new WaitForSeconds(1.1f);
        AudioController.PlaySound("Индикатор этажей");

        StageIndicator.localPosition = new Vector2(-4.465f, 1.62f);
        yield return new WaitForSeconds(0.5f);

        // Recolours the door indicator green at alpha 112/255.
        DoorIndicator.GetComponent<SpriteRenderer>().color=new Color(0, 128f / 255f, 0, 112f / 255f);
        DoorIndicator.localPosition = new Vector2(-4.079f, -1.081f);
        AudioController.PlaySound("Индикатор этажей");

        yield return new WaitForSeconds(2);
        // Ends the loop started after the first wait; without this it keeps playing.
        AudioController.StopSound("Лифт едет нов");

            // The 0.5 second wait below matches this fade, so the room swap and camera move happen
            // while the screen is covered.
            FadeImage.DOFade(1, 0.5f);
        yield return new WaitForSeconds(0.5f);
        AudioController.PlaySound("Лифт открылся2");
        liftRoom.SetActive (false);
        corridor.SetActive (true);
        LiftPatients.instance.DeactivatePatients();
        Camera.main.transform.position = new Vector3(1.36f, 1.83f, -10);
        Camera.main.orthographicSize = 3.48f;

        FadeImage.DOFade(0, 0.5f).OnComplete(()=> {
            LiftAnimator.SetBool("IsOpened", true);

            DOVirtual.DelayedCall(1f, () =>
            {
                Peppa.GetComponent<PeppasControllerCorridor>().SetLineLayer(1);
                Peppa.GetComponent<Animator>().SetTrigger("Walk");
                Shadow.enabled = true;
                // The walk lasts 4 seconds; waypoint 2 closes the door and waypoint 3 hides the
                // shadow and puts Peppa back on layer 4.
                Peppa.DOPath(PepasPath, 4, PathType.CatmullRom).SetEase(Ease.OutQuad).OnWaypointChange(index => {

                    if (index == 3)
                    {
                       Shadow.enabled = false;
                        Peppa.GetComponent<PeppasControllerCorridor>().SetLineLayer(4);
                    }else
                    if (index == 2)
					{
                        AudioController.PlaySound("Дверь закрылась");
                        DoorAnimator.SetBool("IsOpened", false);
                    }
                    }).OnComplete(()=> {
                    SceneLoader.Instance.SwitchToScene(Scenes.OculistCabinet, override_duration: -1);
                    });

            });
        });
        // The coroutine keeps running beside the tween chain: 4 seconds after the fade-in starts,
        // Peppa is about 2.5 seconds into her walk (0.5 s fade plus 1 s delay) when the lift
        // closes.
        yield return new WaitForSeconds(4f);
        AudioController.PlaySound("Дверь закрылась");
        AudioController.PlaySound("Лифт открылся2");
        LiftAnimator.SetBool("IsOpened", false);
    }
}
