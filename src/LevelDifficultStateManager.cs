/// <summary>
/// Holds the chosen difficulty from scene to scene.
/// </summary>
public static class LevelDifficultStateManager
{
    public static DifficultStates DifficultState = DifficultStates.two;
}
