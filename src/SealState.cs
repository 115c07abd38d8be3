/*
 * Per-seal flags: HasSeaed blocks a second sealing, and SealProbeHead raises CanLight together
 * with it.
 */
using UnityEngine;

public class SealState : MonoBehaviour
{
	public bool CanLight;
	public bool HasSeaed;
}
