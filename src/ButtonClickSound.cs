/*
 * Plays a click sound and a 10-unit vibration when the Button on this object is clicked or, with
 * no Button, whenever its Toggle changes value in either direction.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickSound : MonoBehaviour {

	string ClickSound = "Button - Click";

	[HideInInspector()]
	public bool enabled = true;

	void Awake()
	{
		Button button = GetComponent<Button>();
		if (button) {
			button.onClick.AddListener(PlayOnCLick);
		} else {
			Toggle tog = GetComponent<Toggle>();
			if (tog) {
				tog.onValueChanged.AddListener((bool param) => {
					PlayOnCLick();
				});
			}
		}
	}

	void PlayOnCLick()
	{
		// This reads the field declared above, not the component's own enabled state.
		if (enabled) {
			AudioController.PlaySound (ClickSound);
			Vibration.Vibrate (10);
		}
	}

}
