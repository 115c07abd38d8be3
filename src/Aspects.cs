/// <summary>
/// Screen shape bands set by CameraAspectBehaviour, in the order it tests them: 16:9 and wider,
/// 4:3, 16:10, anything else.
/// </summary>
public enum Aspects
{
    wide,
    iPad,
    t1610,
    other
}
