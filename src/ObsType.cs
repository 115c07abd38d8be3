/// <summary>
/// Kind of a moving corridor obstacle: a walking patient (the default) or a crutch user, who comes
/// out of a door before walking.
/// </summary>
public enum ObsType
{
    Patient,
    Crutch
}
