using UnityEngine;

/// <summary>
/// Turns pointer drags into swipes. SwipeState is Up or Down for the one frame in which a press
/// has moved far enough, mostly vertically, and None otherwise; one press gives one swipe. The
/// first read creates the object if the scene has none; it then lives across scenes.
/// </summary>
public class InputController : MonoBehaviour
{
    private static InputController instance;
    private static SwipeStates swipeState;

    public static SwipeStates SwipeState
    {
        get
        {
            if (instance == null)
                instance = new GameObject("InputController").AddComponent<InputController>();
            return swipeState;
        }
    }

    /// <summary>
    /// Shortest vertical move that counts as a swipe, as a share of the screen height.
    /// </summary>
    public float MinSwipeDistance = 0.05f;

    private Vector3 pressPosition;
    private bool isPressed;

    void Awake()
    {
        // A second controller would see every swipe twice; only the component goes, in case its
        // object carries others.
        if (instance != null && instance != this)
        {
            Destroy(this);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (instance != this)
            return;

        // Update runs before every LateUpdate, so the state set here is the one read there.
        swipeState = SwipeStates.None;

        if (Input.GetMouseButtonDown(0))
        {
            pressPosition = Input.mousePosition;
            isPressed = true;
        }

        if (!isPressed)
            return;

        Vector3 shift = Input.mousePosition - pressPosition;
        if (Mathf.Abs(shift.y) >= MinSwipeDistance * Screen.height && Mathf.Abs(shift.y) > Mathf.Abs(shift.x))
        {
            swipeState = shift.y > 0 ? SwipeStates.Up : SwipeStates.Down;
            // The rest of this press is ignored.
            isPressed = false;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            isPressed = false;
        }
    }
}
