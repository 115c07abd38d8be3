/// <summary>
/// Difficulty by the player's age, 2 or 5 years.
/// </summary>
public enum DifficultStates
{
    two,
    five
}
