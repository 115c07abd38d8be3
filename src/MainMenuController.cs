using UnityEngine;

public class MainMenuController : MonoBehaviour
{
	/// <summary>
	/// Sessions played so far; Cabinet loads it from the "RateSessionCounter" key, adds one and
	/// saves it back.
	/// </summary>
	public static int RateSessionCounter;
}
