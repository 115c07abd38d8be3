/*
 * Drives a corridor obstacle that walks leftward along one of several numbered lines. It uses
 * speedTemp, which mixes Corridor's scroll speed with its own walking speed. When it passes
 * Corridor's left border it returns to its start position. CurrentLine indexes StartYCoordinates
 * and names the "Line_n" sorting layer. Trigger contacts with other obstacles report meetings,
 * flip directions or push it to another line. The flags isUnderRewiew and isGoingToLine, set
 * during hearing and crutch entry, decide which reaction applies.
 */
using UnityEngine;
using System.Collections;
using OBTAVEL_Prototype;
using DG.Tweening;

public class Obstacle : MonoBehaviour
{

    private Vector2 startPosition;
    private Vector2 tempVector;
    public float[] StartYCoordinates;
    public int CurrentLine;
    private Vector3 tempLocalScale;
    private Transform tempExitPosition;
    private Transform startParent;

    private Rigidbody2D rigidBody;
    public float speed = 1.5f;
    private float speedTemp;
    public ObsType type;
    [HideInInspector] public bool isFacingRight, isGoingToLine, isUnderRewiew, isRewiewed, isDoorOpened;
    private float tempLinePosition;
    private float leftBorder;
    private bool canMove;
    public bool isReordered;
    public bool isColideWithHearing;
    public Vector2 HearingPosition;
    public Vector2[] HearingPositions;
    public SpriteRenderer[] SpritesToReorder;
    Corridor GameManager;
    private Quaternion test;

    void Awake()
    {
        isRewiewed = true;
        GameManager = Corridor.Instance;
        // The starting parent is stored so StartToCrutch can reparent back after riding the exit
        // door.
        startParent = transform.parent;
        rigidBody = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        leftBorder = Corridor.Instance.LeftBorder;
        startPosition = transform.position;
        // Crutch obstacles wait for StartToCrutch before moving, and are drawn 40 orders higher.
        if (type != ObsType.Crutch)
        {
            canMove = true;
        }

        else
        {
            AddPointsToOrderLayer(40);
        }
    }

    /// <summary>
    /// Runs on every reactivation. A crutch faces left and stays still, while others pick a random
    /// facing and matching speed. The one-shot flags are cleared here.
    /// </summary>
    void OnEnable()
    {
        if (type == ObsType.Crutch)
        {
            canMove = false;
            transform.rotation = Quaternion.Euler(0, 180, 0);
            isDoorOpened = false;
        }
        else
        {
            isFacingRight = Random.Range(0, 2) == 1 ? true : false;
            ChooseSpeedAndDirection();
        }
        isRewiewed = false;
        isColideWithHearing = false;
    }

    void Update()
    {
        if (canMove)
        {
            // speedTemp is subtracted from x, so positive values move left. With ScrollingSpeed 2
            // and speed 1.5, a right-facing obstacle drifts left at 0.5 per second and a
            // left-facing one at 3.5.
            tempVector.Set(transform.position.x - speedTemp * Time.deltaTime, transform.position.y);
            rigidBody.MovePosition(tempVector);


            if (transform.position.x <= leftBorder)
            {
                GameManager.RemoveObstacle(transform);
                Reset();
            }
        }
    }

    public void SetNonRelativeSpeed()
    {
        // Without the scroll term, a right-facing obstacle gets a negative speedTemp and so moves
        // right.
        if (isFacingRight)
            speedTemp = -speed;
        else
            speedTemp = speed;
    }

    public void SetRelativeSpeed()
    {
        if (isFacingRight)
            speedTemp = GameManager.ScrollingSpeed - speed;
        else
            speedTemp = GameManager.ScrollingSpeed + speed;
    }

    public void ChooseSpeedAndDirection()
    {
        if (isFacingRight)
        {
            // Identity rotation faces right; a 180° turn about Y mirrors the sprite to face left.
            transform.rotation = Quaternion.identity;
            speedTemp = GameManager.ScrollingSpeed - speed;
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
            speedTemp = GameManager.ScrollingSpeed + speed;
        }
    }

    private void Reset()
    {
        transform.position = startPosition;
        // Kills any running door or line tweens on a crutch so they cannot carry it away from the
        // start position.
        if(type == ObsType.Crutch) transform.DOKill();

        // A reset while the corridor is not scrolling takes the speed without the scroll term.
        if (!Corridor.Instance.IsRelativeSpeed)
            SetNonRelativeSpeed();
    }

    public void ResetPosition()
    {
        // Only y is restored, from the entry for CurrentLine.
        transform.localPosition = new Vector2(transform.localPosition.x, StartYCoordinates[CurrentLine]);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Obstacle" && coll.GetComponent<Obstacle>().CurrentLine == CurrentLine)
        {
            // While either obstacle is under review, no meeting is reported to Corridor.
            if (isUnderRewiew || coll.GetComponent<Obstacle>().isUnderRewiew) return;
            GameManager.WeAreMeeting(this);
        }


        else if (coll.tag == "Obstacle" && isGoingToLine && !coll.GetComponent<Obstacle>().isUnderRewiew)
        {
            // Reached only for obstacles on different lines: an obstacle still entering its line
            // flips the other one's direction.
            var tempObstacle = coll.GetComponent<Obstacle>();
            tempObstacle.isFacingRight = !tempObstacle.isFacingRight;
            tempObstacle.ChooseSpeedAndDirection();
            // isReordered makes the +25 sorting boost apply once per crossing. OnTriggerExit2D
            // removes it when the collider with the stored name leaves.
            if (!isReordered)
            {
                isReordered = true;
                currentCrossObstacle = coll.name;
                AddPointsToOrderLayer(25);
            }
        }
        else if (coll.tag == "Obstacle" && coll.GetComponent<Obstacle>().isUnderRewiew && coll.GetComponent<Obstacle>().CurrentLine == CurrentLine)
        {
            ChangeLine();
        }
        if (coll.tag == "Door" && !isGoingToLine && CurrentLine == 3)
        {
            ChangeLine();
        }
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        // Moves off the line of an obstacle under review. isColideWithHearing limits this to once
        // per activation, since OnEnable resets it.
        if (coll.tag == "Obstacle" && coll.GetComponent<Obstacle>().isUnderRewiew && coll.GetComponent<Obstacle>().CurrentLine == CurrentLine && !isColideWithHearing)
        {
            isColideWithHearing = true;
            ChangeLine();
        }
    }

    string currentCrossObstacle;
    void OnTriggerExit2D(Collider2D coll)
    {
        if (isReordered && coll.tag == "Obstacle" && coll.name == currentCrossObstacle)
        {
            isReordered = false;
            AddPointsToOrderLayer(-25);
        }
    }



    public void SetLineLayer(int layerIndex)
    {
        foreach (var item in SpritesToReorder)
        {
            // Sorting layers must exist under the names Line_0, Line_1 and so on.
            item.sortingLayerName = $"Line_{layerIndex}";
        }
    }

    public void AddPointsToOrderLayer(int points)
    {
        foreach (var item in SpritesToReorder)
        {
            item.sortingOrder += points;
        }
    }


    public void AllowMoving()
    {
        canMove = true;
    }

    public void SetCrunchExitDoorPosition(Transform position)
    {
        tempExitPosition = position;
    }

    public void SetTempLinePosition(float yCoordinate)
    {
        tempLinePosition = yCoordinate;
    }

    public void SetCurrentLineNumber(int number)
    {
        CurrentLine = number;
    }

    public void ChangeLine()
    {
        switch (CurrentLine)
        {
            case 3:
                CurrentLine = 2;
                transform.DOLocalMoveY(StartYCoordinates[CurrentLine], 0.5f);
                break;
            case 2:
                CurrentLine = 1;
                transform.DOLocalMoveY(StartYCoordinates[CurrentLine], 0.5f);
                break;
            case 1:
                CurrentLine = 2;
                transform.DOLocalMoveY(StartYCoordinates[CurrentLine], 0.5f);
                break;
            default:
                break;
        }
        SetLineLayer(CurrentLine);
    }



    /// <summary>
    /// SetCrunchExitDoorPosition must have been called first. The obstacle spawns 0.7 left of and
    /// 0.4 above the door and rides it as a child. After 0.38 s it tweens out with a +150 sorting
    /// boost, which is removed once it is reparented and starts walking.
    /// </summary>
    public IEnumerator StartToCrutch()
    {
        gameObject.SetActive(true);
        isGoingToLine = true;
        transform.position = tempExitPosition.position - new Vector3(0.7f, -0.4f);
        transform.SetParent(tempExitPosition);
        yield return new WaitForSeconds(0.38f);


        transform.DOLocalMove(new Vector3(-0.787f, -0.5f), 1f);
        AddPointsToOrderLayer(150);
        transform.DOLocalMoveX(-1.33f, 1f).OnComplete(() =>
        {
            isDoorOpened = true;
            SetLineLayer(3);
            AddPointsToOrderLayer(-150);
            transform.SetParent(startParent);
            isFacingRight = Random.Range(0, 2) == 1 ? true : false;
            ChooseSpeedAndDirection();
            canMove = true;
            Crutching();
    });
    }

    void Crutching()
    {
        float tempDuration = 0;
        switch (CurrentLine)
        {
            case 0:
                tempDuration = 7.0f;
                break;
            case 1:
                tempDuration = 6.0f;
                break;
            case 2:
                tempDuration = 3.0f;
                break;
            default:
                break;
        }
        ChooseSpeedAndDirection();
        transform.DOMoveY(tempLinePosition, tempDuration)
            .OnComplete(() => { isGoingToLine = false; });
    }

    public void SetNewLine(int lineIndex)
    {
        SetCurrentLineNumber(lineIndex);
        SetLineLayer(lineIndex);
        // Unlike ChangeLine, this tweens the world Y.
        transform.DOMoveY(StartYCoordinates[lineIndex], 0.5f);
    }

    public void StopCrutching()
    {
        isGoingToLine = false;
        // DOKill stops every tween on the transform, including the line drift.
        transform.DOKill();
    }

    public void StartHearing()
    {
        canMove = false;
        isFacingRight = false;
        GetComponent<Animator>().SetBool("IsHearing", true);
        transform.rotation = Quaternion.Euler(0, 180, 0);
        // Hearing freezes the obstacle facing left and places it at the local entry for its
        // CurrentLine.
        transform.localPosition = HearingPositions[CurrentLine];
    }

    public void EndHearing()
    {
        // speedTemp keeps the value it had before hearing.
        canMove = true;
        isUnderRewiew = false;
        GetComponent<Animator>().SetBool("IsHearing", false);
    }

    void SetGoingToLine_False()
    {
        isGoingToLine = false;
    }
}
