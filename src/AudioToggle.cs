/*
 * Mirrors one of three settings (music, sounds or vibration) in a toggle with inverted sense, so
 * the toggle is on while the setting is off. Each enable reads the setting into the toggle, and
 * each change from the toggle writes the inverse back.
 */
using UnityEngine;

public class AudioToggle : ToggleButton {

	public enum Toggles
	{
		Music,
		Sounds,
		Vibro
	}

	public Toggles ToggleType;

	void OnEnable()
	{
		SetValues ();
	}

	void SetValues() {

		bool state = false;

		switch (ToggleType) {

			case Toggles.Music:
				state = !GameSettings.IsMusicEnabled ();
				break;
			case Toggles.Sounds:
				state = !GameSettings.IsSoundsEnabled ();
				break;
			case Toggles.Vibro:
				state = !GameSettings.IsVibroEnabled ();
					break;
			}

		SetToggle (state);

	}

	protected override void OnValueChanged(bool param)
	{

		switch (ToggleType) {
		case Toggles.Music:
			GameSettings.EnableMusic(!param);
			break;
		case Toggles.Sounds:
			GameSettings.EnableSounds (!param);
			break;
		case Toggles.Vibro:
			GameSettings.EnableVibro (!param);
			break;
		}
	}
}
