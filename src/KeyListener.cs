using UnityEngine;

/// <summary>
/// Reads the keys the game answers to and raises OnKeyPressed once per press. The first listener
/// to subscribe creates the object if the scene has none; it then lives across scenes.
/// </summary>
public class KeyListener : MonoBehaviour {

	public delegate void KeyPressed (KeyCode key);

	private static KeyPressed onKeyPressed;

	public static event KeyPressed OnKeyPressed
	{
		add {
			CreateIfMissing ();
			onKeyPressed += value;
		}
		remove {
			onKeyPressed -= value;
		}
	}

	// Escape is the device's back button, which opens the quit menu.
	static readonly KeyCode[] Keys = { KeyCode.Escape };

	private static KeyListener instance;

	static void CreateIfMissing()
	{
		if (instance == null)
			instance = new GameObject ("KeyListener").AddComponent<KeyListener> ();
	}

	void Awake()
	{
		// A second listener would raise every key twice; only the component goes, in case its
		// object carries others.
		if (instance != null && instance != this) {
			Destroy (this);
			return;
		}

		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	void Update()
	{
		if (instance != this)
			return;

		foreach (KeyCode key in Keys) {

			if (Input.GetKeyDown (key) && onKeyPressed != null)
				onKeyPressed (key);

		}
	}
}
