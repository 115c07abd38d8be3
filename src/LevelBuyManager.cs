/// <summary>
/// The purchase state of the full game. Nothing is bought here: buyLevel stays false until a
/// purchase sets it.
/// </summary>
public class LevelBuyManager
{
    public static readonly LevelBuyManager instance = new LevelBuyManager();

    public bool buyLevel = false;
}
