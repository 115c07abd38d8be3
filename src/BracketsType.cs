/// <summary>
/// Braces variants; T1..T6 are 0..5, the indexes of BracketsZone.Types and of
/// DentistsCabinetFirst.Brackets. Patient reads the stored value back as an int, so the
/// underlying type must stay int.
/// </summary>
public enum BracketsType
{
    T1,
    T2,
    T3,
    T4,
    T5,
    T6
}
