/// <summary>
/// The swipe seen in the current frame; None in every frame without one.
/// </summary>
public enum SwipeStates
{
    None,
    Up,
    Down
}
