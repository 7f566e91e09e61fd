using DG.Tweening;
using FenveFen;
using System.Collections;
using UnityEngine;

/// <summary>
/// The corridor level's hero: walks while the floor scrolls, changes lanes, checks patients, gets
/// hit, and after the win walks into a lift.
/// </summary>
public class PeppasControllerCorridor : MonoBehaviour
{
    public static PeppasControllerCorridor Instance;

    public Transform PositionController;
    public Animator AnimController;
    public float LineChangeDuration = 0.3f;
    public int CurrentLine = 1;
    public bool IsHearing;
    public bool IsGoingToLift;

    private SpriteRenderer[] renderers;
    private bool isWalking;
    private bool isEnteringLift;

    private void Awake()
    {
        Instance = this;
        renderers = GetComponentsInChildren<SpriteRenderer>();
    }

    /// <summary>
    /// Adds the floor's travel to the distance; reaching DistanceToComplete before the win loses the
    /// level, after the win the hero heads to the lift.
    /// </summary>
    public void Walk(ref float traveledDistance)
    {
        if (isEnteringLift)
            return;

        if (!isWalking)
        {
            isWalking = true;
            AnimController.SetTrigger("Walk");
        }

        traveledDistance += Corridor.Instance.ScrollingSpeed * Time.deltaTime;

        if (Corridor.Instance.isWin)
            IsGoingToLift = true;
        else if (traveledDistance >= Corridor.Instance.DistanceToComplete)
            StartCoroutine(Corridor.Instance.Loose());
    }

    public void ChangeLine(float lineCoordinate)
    {
        // A hit ends in Corridor.PeppaRepair, which always moves the hero one lane.
        Corridor.Instance.IsBuzy = false;

        PositionController.DOMoveY(lineCoordinate, LineChangeDuration);
    }

    public void SetLineLayer(int layerIndex)
    {
        CurrentLine = layerIndex;

        foreach (var item in renderers)
        {
            item.sortingLayerName = "Line_" + layerIndex;
        }
    }

    public void StartHearing()
    {
        IsHearing = true;
        Corridor.Instance.IsBuzy = true;
        isWalking = false;
        AnimController.SetBool("Hearing", true);
    }

    /// <summary>
    /// The check is over: the stethoscope flies to its place on the panel and the hero walks on.
    /// A check ended early by N ends here again later; the stethoscope flies once.
    /// </summary>
    public void EndHearing()
    {
        if (!IsHearing)
            return;

        IsHearing = false;
        Corridor.Instance.IsBuzy = false;
        Pholendoscope.instance.MoveTo();
    }

    /// <summary>
    /// The "Hit" state's HitStop sends Corridor.PeppaRepair when it ends.
    /// </summary>
    public void Hit()
    {
        Corridor.Instance.IsBuzy = true;
        isWalking = false;
        AnimController.SetTrigger("Hit");
    }

    public void BeginSad()
    {
        isWalking = false;
        AnimController.SetTrigger("Sad");
    }

    /// <summary>
    /// The lift tile has stopped: the hero goes to the waiting point, one of the two lifts (right
    /// or left, at random) opens, the hero enters it, the doors close and the cabinet follows.
    /// </summary>
    public void LiftOpening(Vector2 rightLiftPosition, Vector2 leftLiftPosition)
    {
        var isRightLift = Random.Range(0, 2) == 0;

        StartCoroutine(EnteringLift(isRightLift ? rightLiftPosition : leftLiftPosition, isRightLift));
    }

    private IEnumerator EnteringLift(Vector2 liftPosition, bool isRightLift)
    {
        isEnteringLift = true;

        Corridor.Instance.StopStatic();

        PositionController.DOMove(Corridor.Instance.LiftWaitingPoint.position, 2f);
        yield return new WaitForSeconds(2f);

        AnimController.SetTrigger("Idle");
        Corridor.Instance.LiftDoorsControll(true, isRightLift);
        yield return new WaitForSeconds(1f);

        AnimController.SetTrigger("Walk");
        PositionController.DOMove(liftPosition, 1f);
        yield return new WaitForSeconds(1f);

        SetLineLayer(4);
        AnimController.SetTrigger("Idle");
        Corridor.Instance.LiftDoorsControll(false, isRightLift);
        yield return new WaitForSeconds(1f);

        Corridor.Instance.FadeScreen(0.5f);
        yield return new WaitForSeconds(0.5f);

        SceneLoader.Instance.SwitchToScene(Scenes.OculistCabinet);
    }
}
