/// <summary>
/// Where an instrument is in its round trip: resting on its tray (the default), dragged, held on
/// the mouth, treating, or greyed out while another instrument is in use.
/// </summary>
public enum InstrumentsStates
{
    AtStart,
    Moving,
    OnMouth,
    Treating,
    Disabled
}
