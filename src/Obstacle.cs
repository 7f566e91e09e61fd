using System.Collections;
using UnityEngine;

/// <summary>
/// A corridor patient, pooled by Corridor: walks in its lane, steps aside from standing ones and can
/// be checked once with the stethoscope. A crutch walker first comes out of a door to its lane.
/// </summary>
public class Obstacle : MonoBehaviour
{
    public ObsType type;
    [Tooltip("Y of each lane, indexed by lane number")]
    public float[] StartYCoordinates;
    public float Speed = 1f;
    public float LineChangeSpeed = 2f;
    public float CrutchSpeed = 1f;
    public int CurrentLine;
    public bool isFacingRight;
    public bool isGoingToLine;
    public bool isUnderRewiew;
    public bool isRewiewed;

    private SpriteRenderer spriteRenderer;
    private Transform crunchExitDoor;
    private float tempLinePosition;
    private float targetY;
    private float currentSpeed;
    private bool isRelative;
    private int baseOrder;
    private Vector2 tempVector;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        baseOrder = spriteRenderer.sortingOrder;
    }

    /// <summary>
    /// Runs on each spawn from the pool, so the position must be set before activation.
    /// </summary>
    private void OnEnable()
    {
        spriteRenderer.sortingOrder = baseOrder;
        isUnderRewiew = false;
        isRewiewed = false;
        targetY = transform.position.y;
        isRelative = Corridor.Instance.IsRelativeSpeed;
        ChooseSpeedAndDirection();
    }

    private void Update()
    {
        if (isGoingToLine || isUnderRewiew)
            return;

        var step = LineChangeSpeed * Time.deltaTime;

        tempVector.Set(transform.position.x + currentSpeed * Time.deltaTime, transform.position.y + Mathf.Clamp(targetY - transform.position.y, -step, step));

        transform.position = tempVector;

        if (transform.position.x <= Corridor.Instance.LeftBorder || transform.position.x > Corridor.Instance.SpawningX + 1f)
            Corridor.Instance.RemoveObstacle(transform);
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Both patients get this message, so Corridor hears of each meeting twice.
        if (coll.tag == "Obstacle")
        {
            var other = coll.GetComponent<Obstacle>();

            if (other.CurrentLine == CurrentLine && !isGoingToLine && !other.isGoingToLine)
                Corridor.Instance.WeAreMeeting(this);
        }
    }

    public void SetRelativeSpeed()
    {
        isRelative = true;
        ChooseSpeedAndDirection();
    }

    public void SetNonRelativeSpeed()
    {
        isRelative = false;
        ChooseSpeedAndDirection();
    }

    /// <summary>
    /// Own speed toward isFacingRight (none for a standing patient), minus the floor's scrolling
    /// speed while relative; the sprite is mirrored to face the walking direction.
    /// </summary>
    public void ChooseSpeedAndDirection()
    {
        currentSpeed = type == ObsType.Standing ? 0f : isFacingRight ? Speed : -Speed;

        if (isRelative)
            currentSpeed -= Corridor.Instance.ScrollingSpeed;

        transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * (isFacingRight ? 1f : -1f), transform.localScale.y, transform.localScale.z);
    }

    public void SetLineLayer(int layerIndex)
    {
        // Corridor calls this before the first activation, when Awake has not run yet.
        GetComponent<SpriteRenderer>().sortingLayerName = "Line_" + layerIndex;
    }

    public void SetCurrentLineNumber(int number)
    {
        CurrentLine = number;
    }

    public void AddPointsToOrderLayer(int points)
    {
        spriteRenderer.sortingOrder += points;
    }

    public void SetCrunchExitDoorPosition(Transform door)
    {
        crunchExitDoor = door;
    }

    public void SetTempLinePosition(float y)
    {
        tempLinePosition = y;
    }

    /// <summary>
    /// Run by Corridor: the patient appears at the door and goes down to its lane, keeping to the
    /// door while the floor scrolls, then walks on. StopCrutching ends it early.
    /// </summary>
    public IEnumerator StartToCrutch()
    {
        isGoingToLine = true;

        transform.position = crunchExitDoor.position;

        gameObject.SetActive(true);

        while (isGoingToLine && transform.position.y != tempLinePosition)
        {
            var step = CrutchSpeed * Time.deltaTime;

            tempVector.Set(crunchExitDoor.position.x, transform.position.y + Mathf.Clamp(tempLinePosition - transform.position.y, -step, step));

            transform.position = tempVector;

            yield return null;
        }

        if (isGoingToLine)
        {
            isGoingToLine = false;
            targetY = tempLinePosition;
            SetLineLayer(CurrentLine);
        }
    }

    public void StopCrutching()
    {
        isGoingToLine = false;
        targetY = transform.position.y;
    }

    /// <summary>
    /// Puts the patient at once on the y of its current lane.
    /// </summary>
    public void ResetPosition()
    {
        targetY = StartYCoordinates[CurrentLine];
        transform.position = new Vector2(transform.position.x, targetY);
    }

    /// <summary>
    /// Steps to a neighbouring lane (from the middle one, up or down at random) to go round a
    /// standing obstacle.
    /// </summary>
    public void ChangeLine()
    {
        if (CurrentLine == 2)
            CurrentLine = Random.Range(0, 2) == 0 ? 1 : 3;
        else
            CurrentLine = 2;

        targetY = StartYCoordinates[CurrentLine];

        SetLineLayer(CurrentLine);
    }

    /// <summary>
    /// Called while the screen is black: the patient stands in its lane facing the hero.
    /// </summary>
    public void StartHearing()
    {
        isFacingRight = transform.position.x < PeppasControllerCorridor.Instance.PositionController.position.x;
        ChooseSpeedAndDirection();
        ResetPosition();
    }

    public void EndHearing()
    {
        isUnderRewiew = false;
    }
}
