/// <summary>
/// Adds public fields to BaseFinger for one finger's timing, previous position, tap count, touch
/// phase and gesture kinds.
/// </summary>
public class Finger :BaseFinger
    {
        public float startTimeAction;
        public UnityEngine.Vector2 oldPosition;
        public int tapCount;
        public UnityEngine.TouchPhase phase;
        public EasyTouch.GestureType gesture;
        public EasyTouch.SwipeDirection oldSwipeType;
    }
