using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the settings toggles: passes every change of the Toggle on this object to
/// OnValueChanged.
/// </summary>
[RequireComponent(typeof(Toggle))]
public abstract class ToggleButton : MonoBehaviour {

	protected Toggle toggle;

	// Protected, not private, so the engine finds it on the derived classes too.
	protected void Awake()
	{
		toggle = GetComponent<Toggle> ();
		toggle.onValueChanged.AddListener (OnValueChanged);
	}

	/// <summary>
	/// Sets the toggle from code; a change calls OnValueChanged like a click does.
	/// </summary>
	public void SetToggle(bool state)
	{
		toggle.isOn = state;
	}

	protected abstract void OnValueChanged(bool param);
}
