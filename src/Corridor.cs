using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Corridor : MonoBehaviour
{
    /// <summary>
    /// Set in Awake only when no instance is registered yet.
    /// </summary>
    public static Corridor Instance;

    public Image ProgressBar;
    public Image Fader;
    public RectTransform HeadIndicator, Finish;
    public PeppasControllerCorridor Peppa;
    public List<ScrollingElement> ScrollingElements;
    public Transform ObstaclesContainer;
    public Transform StaticObstaclesContainer;
    public Transform LiftWaitingPoint, LiftEnteredPoint;
    public Animator LiftAnimatorLeft, LiftAnimatorRight;
    /// <summary>
    /// LeftOffset is the x at or below which a tile is recycled to the right end.
    /// </summary>
    public float ScrollingSpeed, LeftOffset;
    [Tooltip("Значення різниться в залежності від вибраної скрадності")]
    public float DistanceToComplete = 10;
    public float SpawningRate = 5, LeftBorder = -12, SpawningX = 11;
    /// <summary>
    /// Subtracted from the tile width when a recycled tile is placed, so neighbouring tiles overlap
    /// by this much.
    /// </summary>
    public float WrapOverLap;
    /// <summary>
    /// Indexed directly by line numbers 1 to 3, so it needs at least four entries; CamPositions is
    /// indexed the same way.
    /// </summary>
    public float[] LineCoordinates;
    public Vector3[] CamPositions;
    [HideInInspector]
    public bool IsRelativeSpeed = true;
    private float traveledDistance, xElementBound, yElementPosition;
    private int currentLineNumber, tempLineValue, tempWalkingLineNumber;
    private List<Transform> obstaclesActive, obstaclesInactive, staticObstaclesActive, staticObstaclesInactive, spawningPoints;
    private Obstacle tempObstacleController, hearingObstacle;
    private StaticObstacle tempStaticObstacle;
    private bool isLiftStarted, stopScrolling, stopSpawning;
    private Transform tempObstacle;
    private int prevSpawnLine, prevSpawnType;
    private Vector2 tempVector;
    /// <summary>
    /// Collects obstacles reporting a meeting until a pair is complete.
    /// </summary>
    private List<Obstacle> meetingContainer = new List<Obstacle>();
    [HideInInspector]
    public bool IsFinishing, IsBuzy, isLoose, isWin;
    /// <summary>
    /// The tile most recently moved to the right end; the lift tile is placed after it when
    /// finishing.
    /// </summary>
    private ScrollingElement finishingScroll;
    public UnityEngine.UI.Image[] Health;
    /// <summary>
    /// Remaining hearts, starting at five; the value minus one is the Health index of the last
    /// visible heart.
    /// </summary>
    private int MaxObstaclesToLoose = 5;
    /// <summary>
    /// Type of the previous moving obstacle, used to lower the chance of repeating it.
    /// </summary>
    private ObsType prevObs;
    
    
    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
        // A later instance leaves the first one registered.
        if (!Instance)
            Instance = this;
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    void Start()
    {
        AudioController.PlayMusic("Corridor");
        // Defaults to the third tile, which is the tile the wrap logic places tile 0 after.
        finishingScroll = ScrollingElements[2];

        // The int overload excludes the maximum, so 0 to 3 picks one of the four names and the
        // default branch never runs.
        var rnd = Random.Range(0, 4);
        string animal = string.Empty;
        switch (rnd)
        {
            case 0:
                animal = "Racoon";
                break;
            case 1:
                animal = "Cat";
                break;
            case 2:
                animal = "Pig";
                break;
            case 3:
                animal = "Puma";
                break;
            default:
                break;
        }

        BufferManager.SetVar(BufferManager.Vars.Animal, animal);
        BufferManager.SetVar(BufferManager.Vars.Cabitet, "Start");




        // Captured before any walking as the left end of the indicator's lerp.
        headIndicatorStart = HeadIndicator.position;
        
        meetingContainer = new List<Obstacle>();
        obstaclesActive = new List<Transform>();
        obstaclesInactive = new List<Transform>();
        staticObstaclesActive = new List<Transform>();
        staticObstaclesInactive = new List<Transform>();
        spawningPoints = new List<Transform>();

        // A single width taken from the first tile is used for every tile when wrapping.
        xElementBound = ScrollingElements[0].GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        // Reused as the y of every repositioned tile.
        yElementPosition = ScrollingElements[0].GetCashedRigidbody().position.y;
        currentLineNumber = 1;
        traveledDistance = 0;
        LevelDifficultStateManager.DifficultState = DifficultStates.five;
        // Every child is pooled as inactive here, whatever its current active state.
        foreach (Transform item in ObstaclesContainer)
        {
            obstaclesInactive.Add(item);
        }
        foreach (Transform item in StaticObstaclesContainer)
        {
            staticObstaclesInactive.Add(item);
        }
        // Generator restarts itself after each wait, so this single call keeps spawning for the
        // scene's lifetime.
        StartCoroutine(Generator());

        AudioController.SetMusicVolume(0.4f);
    }
    Vector3 headIndicatorStart;

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        // Runs even after a win or a loss; Scrolling checks its own flags.
        Scrolling();
        if (!isWin && !isLoose)
        {
            // While IsBuzy, walking and the progress display are frozen.
            if (!IsBuzy)
            {
                Peppa.Walk(ref traveledDistance);
                // Example: with DistanceToComplete 10 and 2.5 travelled, the fill is 0.75 and the
                // indicator sits a quarter of the way to Finish.
                ProgressBar.fillAmount = 1f - (traveledDistance / DistanceToComplete);
                HeadIndicator.position = new Vector3(Mathf.Lerp(headIndicatorStart.x, Finish.position.x, traveledDistance / DistanceToComplete), HeadIndicator.position.y, HeadIndicator.position.z);

            }
            // Once isWin is set, Update switches to the branch below, which keeps walking toward
            // the lift.
            WinChecking();
        }
        else if (isWin && !IsBuzy && !isLoose)
        {
            Peppa.Walk(ref traveledDistance);
            ProgressBar.fillAmount = 1f - (traveledDistance / DistanceToComplete);
            HeadIndicator.position = new Vector3(Mathf.Lerp(headIndicatorStart.x, Finish.position.x, traveledDistance / DistanceToComplete), HeadIndicator.position.y, HeadIndicator.position.z);
        }
    }

    /// <summary>
    /// LateUpdate is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void LateUpdate()
    {
        // Up swipes raise the line number and down swipes lower it; LineControll clamps the value
        // to 1 to 3.
        if (InputController.SwipeState == SwipeStates.Up)
            LineControll(true);
        else if (InputController.SwipeState == SwipeStates.Down)
            LineControll(false);
    }


    public void DecreaseMaxObstacles()
    {
        // No heart is lost while heading to the lift, but the zero check below still runs.
        if (!PeppasControllerCorridor.Instance.IsGoingToLift)
        {
            if (MaxObstaclesToLoose > 0)
            {
                // index is the heart being removed; with no hearts left there is none to remove.
                var index = MaxObstaclesToLoose - 1;
                Health[index].GetComponent<RectTransform>().DOScale(1.12f, .5f).OnComplete(delegate
                {
                    Health[index].GetComponent<RectTransform>().DOScale(0, 1f);
                });
            }

            
            // One step per hit; only a count of exactly zero starts Loose.
            MaxObstaclesToLoose -= 1;
        }

        if (MaxObstaclesToLoose == 0)
            StartCoroutine(Loose());
    }

    public void IncreaseMaxObstacles()
    {
        if (!PeppasControllerCorridor.Instance.IsGoingToLift)
        {
            // Caps at five hearts; for example, 3 becomes 4 and Health[3] grows back to nearly
            // full size.
            if (MaxObstaclesToLoose < 5)
            {
                MaxObstaclesToLoose += 1;
                var index = MaxObstaclesToLoose - 1;
                Health[index].GetComponent<RectTransform>().DOScale(1.12f, .5f).OnComplete(delegate
                {
                    Health[index].GetComponent<RectTransform>().DOScale(0.98f, 1f);
                });
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// isLoose is set at once, so Update stops walking and the resume methods return early. After
    /// one second, scrolling and spawning stop and the sad sequence begins.
    /// </summary>
    public IEnumerator Loose()
    {
        isLoose = true;
        yield return new WaitForSeconds(1f);
        StopSpawnAndScrolling();
        PeppasControllerCorridor.Instance.BeginSad();
    }

    /// <summary>
    /// The fade-out starts after a fixed 0.5 s, ignoring time scale, so an inDuration above 0.5
    /// overlaps the two fades.
    /// </summary>
    public void FadeScreen(float inDuration, float outDuration)
    {
        Fader.DOFade(1.0f, inDuration);
        DOVirtual.DelayedCall(0.5f, delegate 
        {
            Fader.DOFade(0.0f, outDuration);
        }, true);
    }

    public void FadeScreen(float inDuration)
    {
        Fader.DOFade(1.0f, inDuration);
    }

    public void StopSpawnAndScrolling()
    {
        stopScrolling = true;
        stopSpawning = true;
        // Obstacles switch to their non-relative speed because the background no longer moves.
        SetNonRelativeObstaclesSpeed();
    }

    public void StartSpawnAndScrolling()
    {
        // After a loss, the level never resumes.
        if (isLoose) return;
        stopScrolling = false;
        stopSpawning = false;
        SetRelativeObstaclesSpeed();
    }

    public void PeppaRepair()
    {
        if (isLoose) return;
        SetRelativeObstaclesSpeed();
        stopScrolling = false;
        stopSpawning = false;
        if (PeppasControllerCorridor.Instance.CurrentLine == 1)
            LineControll(true);
        else
            LineControll(false);
    }

    /// <summary>
    /// Zoom and hearing start only after the fade-in completes, so the camera jump happens behind a
    /// black screen.
    /// </summary>
    public void FadeScreenHearing(float inDuration, float outDuration)
    {
        Fader.DOFade(1.0f, inDuration).OnComplete(delegate
        {
            ZoomCamera();
            hearingObstacle.StartHearing();
            Fader.DOFade(0.0f, outDuration);
        });
        
    }

    /// <summary>
    /// Sequence: stop, fade in 0.3 s, zoom and start hearing, fade out 0.3 s, and EndHearing 1.5 s
    /// after the call, unaffected by time scale.
    /// </summary>
    public void StartHearing(Obstacle obstacleBehaviour)
    {
        hearingObstacle = obstacleBehaviour;
        StopSpawnAndScrolling();
        FadeScreenHearing(0.3f, 0.3f);
        DOVirtual.DelayedCall(1.5f, delegate 
        {
            EndHearing();
        }, true);
    }

    public void EndHearing()
    {
        // Returns the camera to size 5 at (0, 0, -20) over one second; the obstacle, spawning and
        // walker resume only when that move completes.
        Camera.main.DOOrthoSize(5f, 1f);
        Camera.main.transform.DOMove(new Vector3(0f, 0f, -20f), 1f).OnComplete(delegate 
        {
            hearingObstacle.EndHearing();
            StartSpawnAndScrolling();
            Peppa.EndHearing();
        });
    }

    public void ZoomCamera()
    {
        Camera.main.orthographicSize = 3f;
        // Frames the line the player is currently on.
        Camera.main.transform.position = CamPositions[currentLineNumber];
    }

    public void SetRelativeObstaclesSpeed()
    {
        if (isLoose) return;
        foreach (var item in obstaclesActive)
        {
            item.GetComponent<Obstacle>().SetRelativeSpeed();
        }
        foreach (var item in staticObstaclesActive)
        {
            // The condition does not change during the loop, so when heading to the lift the break
            // comes on the first item and no static obstacle restarts.
            if (PeppasControllerCorridor.Instance.IsGoingToLift)
            {
                break;
            }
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
    /// Covers every child of the container, pooled or active.
    /// </summary>
    public void StopStatic()
    {
        foreach (Transform item in StaticObstaclesContainer)
        {
            item.GetComponent<StaticObstacle>().StopMoving();
        }
    }

    /// <summary>
    /// Each pass spawns at most one obstacle, waits SpawningRate and starts a fresh copy of itself.
    /// No spawning happens beyond 76% of the distance; with DistanceToComplete 10, that is after
    /// 7.6.
    /// </summary>
    private IEnumerator Generator()
    {
        if (!stopSpawning && traveledDistance <= DistanceToComplete * 0.76f)
        {
            // Redraws until the type differs from the previous one, so types never repeat in a
            // row. Type 0 is a moving obstacle and 1 or 2 is static; prevSpawnType starts at 0, so
            // the first spawn is static.
            int spawnType = Random.Range(0, 3);
            while (prevSpawnType == spawnType)
            {
                spawnType = Random.Range(0, 3);
            }
            prevSpawnType = spawnType;

            if(spawnType == 0)
            {
                SpawnObstacle();
            }
            else
            {
                // Near the lift, the static spawn is skipped but its type is still recorded.
                if (!PeppasControllerCorridor.Instance.IsGoingToLift)
                    SpawnStaticObstacle();
            }
        }
        yield return new WaitForSeconds(SpawningRate);
        StartCoroutine(Generator());
    }

    private void SpawnStaticObstacle()
    {
        if (stopSpawning)
            return;
        // An empty pool spawns nothing.
        if (staticObstaclesInactive.Count > 0)
        {
            // Picks a line from 1 to 3 that differs from the last static line; prevSpawnLine
            // starts at 0, so the first pick is free.
            int line = Random.Range(1, 4);
            while (prevSpawnLine == line)
            {
                line = Random.Range(1, 4);
            }
            prevSpawnLine = line;
            int index = Random.Range(0, staticObstaclesInactive.Count);
            tempStaticObstacle = staticObstaclesInactive[index].GetComponent<StaticObstacle>();
            staticObstaclesActive.Add(tempStaticObstacle.transform);
            staticObstaclesInactive.Remove(tempStaticObstacle.transform);
            tempStaticObstacle.gameObject.SetActive(true);
            tempStaticObstacle.SetCurrentLineNumber(line);
            tempStaticObstacle.SetLineLayer(line);
            tempStaticObstacle.SetPosition(line, true);
            tempStaticObstacle.AllowMoving();
        }
    }

    private void SpawnObstacle()
    {
        if (stopSpawning)
            return;
        int index = Random.Range(0, obstaclesInactive.Count);
        tempObstacle = obstaclesInactive[index];
        tempObstacleController = tempObstacle.GetComponent<Obstacle>();
        // Only one reroll is made, so the same type can still follow itself.
        if(tempObstacleController.type == prevObs)
        {
            tempObstacle = obstaclesInactive[Random.Range(0, obstaclesInactive.Count)];
            tempObstacleController = tempObstacle.GetComponent<Obstacle>();
        }
        prevObs = tempObstacleController.type;
        if (tempObstacleController.type == ObsType.Crutch)
            tempWalkingLineNumber = Random.Range(1, 3);
        else
            tempWalkingLineNumber = Random.Range(1, 4);
        // A crutch needs a free spawning point, which is removed from the list so no two crutches
        // share it. With none free, the method returns before the pool lists change, so the
        // obstacle stays pooled.
        if (tempObstacleController.type == ObsType.Crutch)
        {
            if (spawningPoints.Count > 0)
            {
                // Layer 4 is used while leaving the door; the target line's y is stored for the
                // walk to the line.
                tempObstacleController.SetLineLayer(4);
                index = Random.Range(0, spawningPoints.Count);
                tempObstacleController.SetCrunchExitDoorPosition(spawningPoints[index]);
                spawningPoints.RemoveAt(index);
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
            // Other types appear at SpawningX at the chosen line's start height.
            tempObstacle.position = new Vector2(SpawningX, tempObstacleController.StartYCoordinates[tempWalkingLineNumber]);
            tempObstacleController.SetLineLayer(tempWalkingLineNumber);
            tempObstacle.gameObject.SetActive(true);
        }
        tempObstacleController.SetCurrentLineNumber(tempWalkingLineNumber);
        obstaclesInactive.Remove(tempObstacle);
        obstaclesActive.Add(tempObstacle);
    }

    /// <summary>
    /// Returns a moving obstacle to the pool; it can be spawned again by SpawnObstacle.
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
        // Win triggers at 37% of DistanceToComplete, so at 3.7 for a distance of 10; IsFinishing
        // switches Scrolling to lift mode.
        if(traveledDistance >= DistanceToComplete * 0.37f)
        {
            isWin = true;
            IsFinishing = true;
            print("win");
        }
    }

    public void LineControll(bool isIncreasing)
    {
        if (stopScrolling)
            return;
        tempLineValue = currentLineNumber;
        if (isIncreasing)
        {
            if (currentLineNumber != 3)
                ++currentLineNumber;               
        }
        else
        {
            if (currentLineNumber != 1)
                --currentLineNumber;
        }
        if(currentLineNumber != tempLineValue)
        {
            Peppa.ChangeLine(LineCoordinates[currentLineNumber]);
            Peppa.SetLineLayer(currentLineNumber);
        }
    }

    /// <summary>
    /// Each tile that passes LeftOffset is placed after the tile before it in the cycle 2, 0, 1.
    /// Example: width 20, overlap 0.1 and tile 2 at x 15 put tile 0 at 34.9.
    /// </summary>
    public void Scrolling()
    {
        if (!IsFinishing)
        {
            if (ScrollingElements[0].transform.position.x <= LeftOffset)
            {
                tempVector.Set(ScrollingElements[2].transform.position.x + xElementBound - WrapOverLap, yElementPosition);
                ScrollingElements[0].transform.position = tempVector;
                finishingScroll = ScrollingElements[0];
            }
            if (ScrollingElements[1].transform.position.x <= LeftOffset)
            {
                tempVector.Set(ScrollingElements[0].transform.position.x + xElementBound - WrapOverLap, yElementPosition);
                ScrollingElements[1].transform.position = tempVector;
                finishingScroll = ScrollingElements[1];
            }
            if (ScrollingElements[2].transform.position.x <= LeftOffset)
            {
                tempVector.Set(ScrollingElements[1].transform.position.x + xElementBound - WrapOverLap, yElementPosition);
                ScrollingElements[2].transform.position = tempVector;
                finishingScroll = ScrollingElements[2];
            }            
        }
        else
        {
            // On the first finishing frame, tile 3 is placed after the last recycled tile and
            // parented to it, so it moves with that tile.
            if (!isLiftStarted)
            {
                isLiftStarted = true;
                tempVector.Set(finishingScroll.transform.position.x + xElementBound - WrapOverLap, yElementPosition);
                ScrollingElements[3].transform.position = tempVector;
                ScrollingElements[3].transform.SetParent(finishingScroll.transform);
            }
            else if (!stopScrolling)
            {
                // When the lift tile reaches x 2.7, scrolling stops, the lift opens and obstacles
                // drop their relative speed.
                if (ScrollingElements[3].transform.position.x <= 2.7f)
                {
                    stopScrolling = true;
                    Peppa.LiftOpening(new Vector2(4.81f, 2.54f), new Vector2(2.044f, 2.662f));
                    foreach (Transform item in obstaclesActive)
                    {
                        item.GetComponent<Obstacle>().SetNonRelativeSpeed();
                    }
                }
            }
        }
        // Only tiles 0 to 2 are moved directly; tile 3 follows through its parent.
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
    /// Returns the live list, so changes made by callers affect crutch spawning.
    /// </summary>
    public List<Transform> GetAvailableSpawningPoints()
    {
        return spawningPoints;
    }

    /// <summary>
    /// When the second obstacle reports, the first one reported turns around and picks a new speed,
    /// the second is left unchanged, and the list empties for the next pair.
    /// </summary>
    public void WeAreMeeting(Obstacle item)
    {
        meetingContainer.Add(item);
        if (meetingContainer.Count == 2)
        {
            meetingContainer[0].isFacingRight = !meetingContainer[0].isFacingRight;
            meetingContainer[0].ChooseSpeedAndDirection();
            meetingContainer.Clear();
        }
    }

    /// <summary>
    /// Defaults to the left lift.
    /// </summary>
    public void LiftDoorsControll(bool state, bool isRightLift = false)
    {
        if (!isRightLift)
            LiftAnimatorLeft.SetBool("IsOpened", state);
        else
            LiftAnimatorRight.SetBool("IsOpened", state);
    }

    public void Back()
    {
        OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.MainMenu);
    }
}
