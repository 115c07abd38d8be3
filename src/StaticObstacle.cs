/*
 * Moves a static corridor obstacle left at Corridor's scroll speed once allowed, stops it at the
 * left border and hands it back to Corridor.
 */
using UnityEngine;

public class StaticObstacle : MonoBehaviour
{
    public int CurrentLine;
    public float[] StartYCoordinates;

    private Rigidbody2D rigidBody;
    private float speed, leftBorder;
    private SpriteRenderer spriteRenderer;
    private Vector2 tempVector;
    private bool canMove;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        rigidBody = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        leftBorder = Corridor.Instance.LeftBorder;
        // The scroll speed is read once here, so later changes to ScrollingSpeed do not affect
        // this obstacle.
        speed = Corridor.Instance.ScrollingSpeed;
    }

    void Update()
    {
        if (canMove)
        {
            tempVector.Set(transform.position.x - speed * Time.deltaTime, transform.position.y);
            rigidBody.MovePosition(tempVector);

            if (transform.position.x <= leftBorder)
            {
                // The obstacle stays still until AllowMoving is called again.
                StopMoving();
                Corridor.Instance.RemoveStaticObstacle(transform);
            }
        }
    }
    public void StopMoving()
    {
        canMove = false;
    }

    public void AllowMoving()
    {
        canMove = true;
    }

    public void SetPosition(int number, bool isStatic)
    {
        // A static spawn sits 1 unit left of SpawningX. This does not set CurrentLine, so
        // SetCurrentLineNumber must be called separately.
        if(isStatic)
            transform.localPosition = new Vector2(Corridor.Instance.SpawningX - 1, StartYCoordinates[number]);
        else
            transform.localPosition = new Vector2(Corridor.Instance.SpawningX, StartYCoordinates[number]);
    }

    public void SetCurrentLineNumber(int number)
    {
        CurrentLine = number;
    }

    public void SetLineLayer(int layerIndex)
    {
            spriteRenderer.sortingLayerName = $"Line_{layerIndex}";
    }
}
