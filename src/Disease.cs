/// <summary>
/// What can be found in a patient's mouth; SpawnManager counts each kind and Price bills them.
/// Listed in the order of the bill, with garbage, which is cleaned but not billed, last.
/// </summary>
public enum Disease
{
    Yellow,
    Smell,
    Bacteries,
    Tartar,
    Black,
    Caries,
    Partless,
    Garbage
}
