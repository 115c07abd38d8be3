/*
 * Holds one instrument's current state, shared by its drag and head scripts.
 */
using UnityEngine;

public class InstrumentState : MonoBehaviour
{
    public InstrumentsStates State;
}
