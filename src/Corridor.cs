/*
 * Runs an endless-corridor minigame: three background tiles scroll left and wrap around, a
 * self-rescheduling coroutine spawns pooled moving and static obstacles on lanes 1 to 3, and
 * swipes move the player between those lanes. Obstacles are never created or destroyed here; they
 * move between active and inactive lists, and RemoveObstacle and RemoveStaticObstacle put them
 * back in the pool. StartHearing pauses spawning and scrolling, zooms the camera, counts one check
 * through DecreaseMaxObstacles and then resumes through EndHearing. When obstaclesToWin reaches
 * zero, Win sets the finishing flags, and Scrolling then brings in the lift tile and stops it at a
 * fixed x before handing over to the player's lift sequence.
 */
using DG.Tweening;
using FenveFen;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Corridor : MonoBehaviour
{
    #region Vars
    /// <summary>
    /// The first Corridor to run Awake becomes the instance, and later ones leave it unchanged.
    /// </summary>
    public static Corridor Instance;

    #region References
    [Header("Prefabs")]
    public Image ProgressBar;
    public Image Fader;
    public RectTransform HeadIndicator;
    public RectTransform Finish;
    public PeppasControllerCorridor Peppa;

    [Header("References")]
    public List<ScrollingElement> ScrollingElements;
    public Transform ObstaclesContainer;
    public Transform StaticObstaclesContainer;
    public Transform LiftWaitingPoint;
    public Transform LiftEnteredPoint;
    public Animator LiftAnimatorLeft;
    public Animator LiftAnimatorRight;
    #endregion

    [Header("Global parameters")]
    public float SpawningX = 11f;
    public float ScrollingSpeed;
    [Tooltip("Значення різниться в залежності від вибраної скрадності")]
    public float DistanceToComplete = 10f;
    public float SpawningRate = 5f;
    public float LeftBorder = -12f;
    /// <summary>
    /// A tile whose x is at or below this value is wrapped to the right end in Scrolling.
    /// </summary>
    public float LeftOffset;
    /// <summary>
    /// Subtracted when a wrapped tile is placed after its neighbour, so that neighbouring tiles
    /// overlap by this amount.
    /// </summary>
    public float WrapOverLap;

    /// <summary>
    /// Indexed by lane number, which is 1 to 3, so LineControll never reads index 0. CamPositions
    /// is indexed the same way by ZoomCamera.
    /// </summary>
    public float[] LineCoordinates;
    public Vector3[] CamPositions;
    public Image[] Health;
    public bool IsFinishing;
    public bool IsBuzy;
    /// <summary>
    /// Counts completed checks and is capped at maxObstacle. Its parity in StartHearing decides
    /// whether the talk animation and sound play.
    /// </summary>
    public int counterPhonendoscope;
    public bool isLoose;
    public bool isWin;
    private List<Transform> obstaclesActive;
    private List<Transform> obstaclesInactive;
    private List<Transform> staticObstaclesActive;
    private List<Transform> staticObstaclesInactive;
    private List<Transform> spawningPoints;
    private float traveledDistance;
    private float xElementBound;
    private float yElementPosition;
    private int currentLineNumber;
    private int tempLineValue;
    private int tempWalkingLineNumber;
    /// <summary>
    /// Starts at 0, which is outside the lane range 1..3, so the first static spawn may use any
    /// lane.
    /// </summary>
    private int prevSpawnLine;
    /// <summary>
    /// Starts at 0, so Generator's first cycle can never pick type 0 and always tries a static
    /// obstacle first.
    /// </summary>
    private int prevSpawnType;
    /// <summary>
    /// Checks still needed to win. It is lowered by DecreaseMaxObstacles and raised back by
    /// IncreaseMaxObstacles, never above maxObstacle.
    /// </summary>
    private int obstaclesToWin = 3;
    private int maxObstacle = 3;
    private bool isLiftStarted;

    private bool stopScrolling;

    private bool stopSpawning;

    [HideInInspector]
    public bool IsRelativeSpeed = true;

    private Obstacle tempObstacleController;

    private Obstacle hearingObstacle;

    private StaticObstacle tempStaticObstacle;

    private Transform tempObstacle;

    private Vector2 tempVector;

    /// <summary>
    /// Holds obstacles that reported a meeting, until a second one arrives and the pair is
    /// resolved.
    /// </summary>
    private List<Obstacle> meetingContainer;

    /// <summary>
    /// The tile most recently wrapped to the right end. The lift tile is placed behind it when
    /// finishing starts.
    /// </summary>
    private ScrollingElement finishingScroll;

    private ObsType prevObs;

    private Vector3 headIndicatorStart;
    #endregion

    #region Awake Start Update
    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
        //Making game ignore phone power settings ,and works on 60fps always.
        Application.targetFrameRate = 60;
    }

    private void Start()
    {
        // ScrollingElements must hold at least four tiles. Index 3 is the lift tile, and
        // finishingScroll starts as tile 2 in case no wrap has happened yet.
        finishingScroll = ScrollingElements[2];

        // The integer Random.Range excludes its upper bound, so the value is 0..3 and the default
        // case is never reached.
        var animalOrder = Random.Range(0, 4);

        var animalName = string.Empty;

        switch (animalOrder)
        {
            case 0:
                animalName = "Racoon";
                break;

            case 1:
                animalName = "Cat";
                break;

            case 2:
                animalName = "Pig";
                break;

            case 3:
                animalName = "Puma";
                break;

            default:
                break;
        }

        BufferManager.SetVar(BufferManager.Vars.Animal, animalName);

        BufferManager.SetVar(BufferManager.Vars.Cabitet, "Start");

        // Kept so that the head indicator can be lerped from this x toward Finish as progress
        // grows.
        headIndicatorStart = HeadIndicator.position;

        // All pools are created here, so Update, LateUpdate and the spawners depend on Start
        // having run.
        meetingContainer = new List<Obstacle>();

        obstaclesActive = new List<Transform>();

        obstaclesInactive = new List<Transform>();

        staticObstaclesActive = new List<Transform>();

        staticObstaclesInactive = new List<Transform>();

        spawningPoints = new List<Transform>();

        // The first tile's sprite width is used as the wrap step for every tile.
        xElementBound = ScrollingElements[0].GetComponent<SpriteRenderer>().sprite.bounds.size.x;

        yElementPosition = ScrollingElements[0].GetCashedRigidbody().position.y;

        currentLineNumber = 1;

        traveledDistance = 0f;

        LevelDifficultStateManager.DifficultState = DifficultStates.five;

        // Every child of each container begins in the inactive pool.
        foreach (Transform item in ObstaclesContainer)
        {
            obstaclesInactive.Add(item);
        }

        foreach (Transform item in StaticObstaclesContainer)
        {
            staticObstaclesInactive.Add(item);
        }

        // Generator reschedules itself, so this single call keeps spawning for the object's
        // lifetime.
        StartCoroutine(Generator());
    }

    private void Update()
    {
        // The N key ends a stethoscope check at once; outside a check it does nothing.
        if (Input.GetKeyDown(KeyCode.N) && Peppa.IsHearing)
            EndHearing();

        // Scrolling runs every frame whatever the win or lose state, because it checks its own
        // flags.
        Scrolling();

        // Taken together, the two branches let the player walk whenever the game is neither busy
        // nor lost, both before and after a win. Walk advances traveledDistance through its ref
        // argument.
        if (!isWin && !isLoose)
        {
            if (!IsBuzy)
            {
                Peppa.Walk(ref traveledDistance);
                ProgressBar.fillAmount = 1f - traveledDistance / DistanceToComplete;
                HeadIndicator.position = new Vector3(Mathf.Lerp(headIndicatorStart.x, Finish.position.x, traveledDistance / DistanceToComplete), HeadIndicator.position.y, HeadIndicator.position.z);
            }
        }
        else if (isWin && !IsBuzy && !isLoose)
        {
            Peppa.Walk(ref traveledDistance);
            ProgressBar.fillAmount = 1f - traveledDistance / DistanceToComplete;
            HeadIndicator.position = new Vector3(Mathf.Lerp(headIndicatorStart.x, Finish.position.x, traveledDistance / DistanceToComplete), HeadIndicator.position.y, HeadIndicator.position.z);
        }
    }

    /// <summary>
    /// Swipes are read after Update, so a swipe up moves to a higher lane number and a swipe down
    /// to a lower one.
    /// </summary>
    private void LateUpdate()
    {
        if (InputController.SwipeState == SwipeStates.Up)
            LineControll(true);
        else if (InputController.SwipeState == SwipeStates.Down)
            LineControll(false);
    }

    /// <summary>
    /// obstaclesToWin drops at once, but the Health pulse and the counterPhonendoscope increment
    /// happen 2 s later. Three calls give 2, 1, 0, and the third one triggers Win. While the player
    /// is going to the lift, nothing is counted.
    /// </summary>
    public void DecreaseMaxObstacles()
    {
        if (!PeppasControllerCorridor.Instance.IsGoingToLift)
        {
            if (obstaclesToWin > 0)
                DOVirtual.DelayedCall(2f, () =>
                {
                    Health[counterPhonendoscope].GetComponent<RectTransform>().DOScale(1.12f, 0.2f);
                    if (counterPhonendoscope < maxObstacle)
                        counterPhonendoscope++;
                });
            obstaclesToWin--;
        }

        if (obstaclesToWin == 0)
            Win();
    }

    /// <summary>
    /// Restores one check, up to maxObstacle, and pulses the matching icon. For example, going from
    /// 1 to 2 scales Health[1] up to 1.12 and then back to 1.
    /// </summary>
    public void IncreaseMaxObstacles()
    {
        if (!PeppasControllerCorridor.Instance.IsGoingToLift)
            if (obstaclesToWin < maxObstacle)
            {
                obstaclesToWin++;

                var i = obstaclesToWin - 1;

                Health[i].GetComponent<RectTransform>().DOScale(1.12f, 0.5f).OnComplete(() =>
                {
                    Health[i].GetComponent<RectTransform>().DOScale(1.0f, 1.0f);
                });
            }
    }

    public IEnumerator Loose()
    {
        // Set immediately so that Update stops walking and the resume methods return early, while
        // the stop itself waits 1 s.
        isLoose = true;
        yield return new WaitForSeconds(1f);
        StopSpawnAndScrolling();
        PeppasControllerCorridor.Instance.BeginSad();
    }

    public void FadeScreen(float inDuration, float outDuration)
    {
        Fader.DOFade(1.0f, inDuration);

        // The fade back to clear starts 0.5 s after the call, not after the fade-in finishes.
        DOVirtual.DelayedCall(0.5f, () => { Fader.DOFade(0f, outDuration); });
    }

    public void FadeScreen(float inDuration)
    {
        Fader.DOFade(1.0f, inDuration);
    }

    public void StopSpawnAndScrolling()
    {
        stopScrolling = true;
        
        stopSpawning = true;

        // Besides freezing the tiles and the Generator spawns, this switches obstacles to
        // non-relative speed and halts the static ones.
        SetNonRelativeObstaclesSpeed();
    }

    public void StartSpawnAndScrolling()
    {
        if (isLoose)
            return;

        stopScrolling = false;

        stopSpawning = false;

        SetRelativeObstaclesSpeed();
    }

    /// <summary>
    /// Resumes play and moves the player one lane. The flags are cleared first because LineControll
    /// returns while stopScrolling is set. It moves up when PeppasControllerCorridor reports lane 1
    /// and down otherwise, using this class's own currentLineNumber.
    /// </summary>
    public void PeppaRepair()
    {
        if (isLoose)
            return;

        SetRelativeObstaclesSpeed();

        stopScrolling = false;

        stopSpawning = false;

        if (PeppasControllerCorridor.Instance.CurrentLine == 1)
            LineControll(true);
        else
            LineControll(false);
    }

    public void FadeScreenHearing(float inDuration, float outDuration)
    {
        // The camera zoom and the obstacle's StartHearing run at full black, so the cut is hidden
        // behind the fader. hearingObstacle must already be set.
        Fader.DOFade(1.0f, inDuration).OnComplete(() =>
        {
            ZoomCamera();
            hearingObstacle.StartHearing();
            Fader.DOFade(0f, outDuration);
        });
    }

    /// <summary>
    /// The order matters: the obstacle is stored before the fade reads it. After 2 s, an even
    /// counterPhonendoscope plays the talk trigger and a sound numbered 47 to 49, and waits for the
    /// length PlaySound returns. An odd count ends the check at once.
    /// </summary>
    public void StartHearing(Obstacle obstacleBehaviour)
    {
        hearingObstacle = obstacleBehaviour;

        StopSpawnAndScrolling();

        FadeScreenHearing(0.3f, 0.3f);

        DOVirtual.DelayedCall(2f, () => {
            Peppa.AnimController.SetBool("Hearing", false);

            if (counterPhonendoscope % 2 == 0)
            {
                Peppa.AnimController.SetTrigger("Talk");
                DOVirtual.DelayedCall(AudioController.PlaySound("hp-" + Random.Range(47, 50)), () => {
                    DecreaseMaxObstacles();
                    EndHearing();
                });
            }
            else
            {
                DecreaseMaxObstacles();
                EndHearing();
            }
        });
    }

    /// <summary>
    /// Restores the default camera over 1 s, and only after that tween ends does it release the
    /// obstacle and resume spawning. The N key in Update also comes here, and it reuses the last
    /// stored hearingObstacle.
    /// </summary>
    public void EndHearing()
    {
        Camera.main.DOOrthoSize(5f, 1f);

        Peppa.AnimController.SetTrigger("Idle");

        Camera.main.transform.DOMove(new Vector3(0, 0, -20), 1f).OnComplete(() =>
        {
            hearingObstacle.EndHearing();

            StartSpawnAndScrolling();

            Peppa.EndHearing();
        });

    }

    /// <summary>
    /// Snaps the zoom instantly, framing the lane stored in currentLineNumber.
    /// </summary>
    public void ZoomCamera()
    {
        Camera.main.orthographicSize = 3f;
        Camera.main.transform.position = CamPositions[currentLineNumber];
    }
    #endregion

    #region Using system
    public void SetRelativeObstaclesSpeed()
    {
        if (isLoose)
            return;

        foreach (var item in obstaclesActive)
        {
            item.GetComponent<Obstacle>().SetRelativeSpeed();
        }

        foreach (var item in staticObstaclesActive)
        {
            // The condition does not change during the loop, so while the player heads to the
            // lift, no static obstacle is resumed.
            if (PeppasControllerCorridor.Instance.IsGoingToLift)
                break;

            item.GetComponent<StaticObstacle>().AllowMoving();
        }

        IsRelativeSpeed = true;
    }

    public void SetNonRelativeObstaclesSpeed()
    {
        foreach (var item in obstaclesActive)
        {
            item.GetComponent<Obstacle>().SetNonRelativeSpeed();
        }

        foreach (var item in staticObstaclesActive)
        {
            item.GetComponent<StaticObstacle>().StopMoving();
        }

        IsRelativeSpeed = false;
    }

    /// <summary>
    /// Walks every child of the container, pooled ones included, unlike
    /// SetNonRelativeObstaclesSpeed, which touches only active ones.
    /// </summary>
    public void StopStatic()
    {
        foreach (Transform item in StaticObstaclesContainer)
        {
           item.GetComponent<StaticObstacle>().StopMoving();
        }
    }

    private IEnumerator Generator()
    {
        if (!stopSpawning)
        {
            // The type 0..2 always differs from the previous one, and only type 0 spawns a moving
            // obstacle. Moving obstacles therefore never come twice in a row, while static ones
            // can, for example type 1 followed by type 2.
            var spawnType = Random.Range(0, 3);

            while(prevSpawnType == spawnType)
            {
                spawnType = Random.Range(0, 3);
            }

            prevSpawnType = spawnType;

            switch (spawnType)
            {
                case 0:
                    SpawnObstacle();
                    break;
                default:
                    if (!PeppasControllerCorridor.Instance.IsGoingToLift)
                        SpawnStaticObstacle();
                    break;
            }
        }

        // The wait and restart happen even while spawning is stopped, so spawning resumes on its
        // own once the flag clears.
        yield return new WaitForSeconds(SpawningRate);

        StartCoroutine(Generator());
    }

    private void SpawnStaticObstacle()
    {
        if (stopSpawning)
            return;

        // Nothing happens when the pool is empty. Otherwise the lane is rerolled until it differs
        // from the previous static lane.
        if (staticObstaclesInactive.Count > 0)
        {
            var spawnLine = Random.Range(1, 4);

            while(spawnLine == prevSpawnLine)
            {
                spawnLine = Random.Range(1, 4);
            }

            prevSpawnLine = spawnLine;

            tempStaticObstacle = staticObstaclesInactive[Random.Range(0, staticObstaclesInactive.Count)].GetComponent<StaticObstacle>();

            staticObstaclesActive.Add(tempStaticObstacle.transform);

            staticObstaclesInactive.Remove(tempStaticObstacle.transform);

            // The obstacle is activated before its lane, layer and position are set and it is
            // allowed to move.
            tempStaticObstacle.gameObject.SetActive(true);

            tempStaticObstacle.SetCurrentLineNumber(spawnLine);

            tempStaticObstacle.SetLineLayer(spawnLine);

            tempStaticObstacle.SetPosition(spawnLine, true);

            tempStaticObstacle.AllowMoving();
        }
    }

    private void SpawnObstacle()
    {
        if (stopSpawning)
            return;

        tempObstacle = obstaclesInactive[Random.Range(0, obstaclesInactive.Count)];
        tempObstacleController = tempObstacle.GetComponent<Obstacle>();

        // The pick is rerolled only once, so two obstacles of the same type can still follow each
        // other.
        if (tempObstacleController.type == prevObs)
        {
            tempObstacle = obstaclesInactive[Random.Range(0, obstaclesInactive.Count)];
            tempObstacleController = tempObstacle.GetComponent<Obstacle>();
        }

        // Crutch obstacles use lanes 1..2 and others use 1..3, because the upper bound is
        // exclusive.
        if (tempObstacleController.type == ObsType.Crutch)
        {
            tempWalkingLineNumber = Random.Range(1, 3);
        }
        else
        {
            tempWalkingLineNumber = Random.Range(1, 4);
        }

        prevObs = tempObstacleController.type;

        if (tempObstacleController.type == ObsType.Crutch)
        {
            // A crutch needs a free door point, which is consumed here until AddSpawningPoint
            // returns it. Without one, the method returns with the obstacle still pooled, although
            // prevObs has already been updated.
            if (spawningPoints.Count > 0)
            {
                tempObstacleController.SetLineLayer(4);

                int spawnInd = Random.Range(0, spawningPoints.Count);

                tempObstacleController.SetCrunchExitDoorPosition(spawningPoints[spawnInd]);

                spawningPoints.RemoveAt(spawnInd);

                tempObstacleController.SetTempLinePosition(tempObstacleController.StartYCoordinates[tempWalkingLineNumber]);

                StartCoroutine(tempObstacleController.StartToCrutch());
            }
            else
            {
                return;
            }
        }
        else
        {
            // Non-crutch obstacles start at SpawningX, at the y their own StartYCoordinates give
            // for the chosen lane.
            tempObstacle.position = new Vector2(SpawningX, tempObstacleController.StartYCoordinates[tempWalkingLineNumber]);

            tempObstacleController.SetLineLayer(tempWalkingLineNumber);

            tempObstacle.gameObject.SetActive(true);
        }

        tempObstacleController.SetCurrentLineNumber(tempWalkingLineNumber);

        obstaclesInactive.Remove(tempObstacle);

        obstaclesActive.Add(tempObstacle);
    }

    /// <summary>
    /// Deactivates the obstacle and returns it to the inactive pool, so a later SpawnObstacle can
    /// reuse it.
    /// </summary>
    public void RemoveObstacle(Transform item)
    {
        item.gameObject.SetActive(false);

        obstaclesActive.Remove(item);

        obstaclesInactive.Add(item);
    }

    public void RemoveStaticObstacle(Transform item)
    {
        item.gameObject.SetActive(false);

        staticObstaclesActive.Remove(item);

        staticObstaclesInactive.Add(item);
    }

    private void WinChecking()
    {
        // For example, with DistanceToComplete at 10, a travelled distance of 3.7 is enough.
        if (traveledDistance >= DistanceToComplete * 0.37f)
        {
            isWin = true;
            IsFinishing = true;
        }
    }

    /// <summary>
    /// IsFinishing switches Scrolling from wrapping tiles to the lift phase.
    /// </summary>
    public void Win()
    {
        isWin = true;
        IsFinishing = true;
    }

    /// <summary>
    /// Lanes are clamped to 1..3. A swipe up on lane 3 leaves the lane unchanged, so the player
    /// gets no ChangeLine call.
    /// </summary>
    public void LineControll(bool isIncreasing)
    {
        if (stopScrolling)
            return;

        tempLineValue = currentLineNumber;

        if (isIncreasing)
        {
            if (currentLineNumber != 3)
                currentLineNumber++;
        }
        else
        {
            if (currentLineNumber != 1)
                currentLineNumber--;
        }

        if (currentLineNumber != tempLineValue)
        {
            Peppa.ChangeLine(LineCoordinates[currentLineNumber]);
            Peppa.SetLineLayer(currentLineNumber);
        }
    }

    public void Scrolling()
    {
        if (!IsFinishing)
        {
            if (ScrollingElements[0].transform.position.x <= LeftOffset)
            {
                // Each tile is placed after the tile that precedes it in the cycle 2→0, 0→1, 1→2.
                // For example, with a width of 20, an overlap of 0.1 and tile 2 at x 15, tile 0
                // moves to 34.9.
                tempVector.Set(ScrollingElements[2].transform.position.x + xElementBound - WrapOverLap, yElementPosition);

                ScrollingElements[0].transform.position = tempVector;

                finishingScroll = ScrollingElements[0];

                ScrollingElements[0].PatientSet();
            }

            if (ScrollingElements[1].transform.position.x <= LeftOffset)
            {
                tempVector.Set(ScrollingElements[0].transform.position.x + xElementBound - WrapOverLap, yElementPosition);

                ScrollingElements[1].transform.position = tempVector;

                finishingScroll = ScrollingElements[1];

                ScrollingElements[1].PatientSet();
            }

            if (ScrollingElements[2].transform.position.x <= LeftOffset)
            {
                tempVector.Set(ScrollingElements[1].transform.position.x + xElementBound - WrapOverLap, yElementPosition);

                ScrollingElements[2].transform.position = tempVector;

                finishingScroll = ScrollingElements[2];

                ScrollingElements[2].PatientSet();
            }
        }
        else if(!isLiftStarted)
        {
            // This branch runs once. The lift tile is parented to the last wrapped tile so that it
            // scrolls with it, since only tiles 0 to 2 are moved directly.
            isLiftStarted = true;

            tempVector.Set(finishingScroll.transform.position.x + xElementBound - WrapOverLap, yElementPosition);

            ScrollingElements[3].transform.position = tempVector;

            ScrollingElements[3].transform.SetParent(finishingScroll.transform);
        }
        else if(!stopScrolling)
        {
            // When the lift tile reaches x 2.7, scrolling stops for good and the player's lift
            // sequence starts. Only moving obstacles are switched to non-relative speed here.
            if(ScrollingElements[3].transform.position.x <= 2.7f)
            {
                stopScrolling = true;

                Peppa.LiftOpening(new Vector2(4.81f, 2.54f), new Vector2(2.044f, 2.662f));

                foreach (var item in obstaclesActive)
                {
                    item.GetComponent<Obstacle>().SetNonRelativeSpeed();
                }

            }
        }

        if (!stopScrolling)
        {
            ScrollingElements[0].Moving(ScrollingSpeed);
            ScrollingElements[1].Moving(ScrollingSpeed);
            ScrollingElements[2].Moving(ScrollingSpeed);
        }
    }

    public void AddSpawningPoint(Transform position)
    {
        spawningPoints.Add(position);
    }

    public void RemoveSpawningPoint(Transform position)
    {
        spawningPoints.Remove(position);
    }

    /// <summary>
    /// Returns the live list itself, so any change made by a caller changes the door pool.
    /// </summary>
    public List<Transform> GetAvailableSpawningPoints()
    {
        return spawningPoints;
    }

    /// <summary>
    /// Pairs meetings. When the second obstacle arrives, only the first is raised 30 in sort order,
    /// turned around and given a new speed and direction, and then the pair is cleared.
    /// </summary>
    public void WeAreMeeting(Obstacle item)
    {
        meetingContainer.Add(item);

        if(meetingContainer.Count > 1)
        {
            meetingContainer[0].AddPointsToOrderLayer(30);

            meetingContainer[0].isFacingRight = !meetingContainer[0].isFacingRight;

            meetingContainer[0].ChooseSpeedAndDirection();

            meetingContainer.Clear();
        }

    }

    /// <summary>
    /// A false isRightLift opens or closes the left lift, and true opens or closes the right one.
    /// </summary>
    public void LiftDoorsControll(bool state, bool isRightLift)
    {
        if(isRightLift == false)
        {
            LiftAnimatorLeft.SetBool("IsOpened", state);
        }
        else
        {
            LiftAnimatorRight.SetBool("IsOpened", state);
        }
    }
    #endregion

    public void Back()
    {
        SceneLoader.Instance.SwitchToScene(Scenes.MainMenu);
    }
}
