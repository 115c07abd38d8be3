using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the music and the sounds by name, each clip loaded from Resources under that name. One
/// AudioSource plays the looping music and each sound name has its own AudioSource, so a sound
/// played again restarts instead of doubling. Honours the music and sounds switches of
/// GameSettings. Lives across scenes, stopping the sounds when another scene loads; the first use
/// creates it if no scene holds one.
/// </summary>
public class AudioController : MonoBehaviour {

	private static AudioController instance;

	private static AudioController Instance
	{
		get {
			if (instance == null)
				instance = new GameObject ("AudioController").AddComponent<AudioController> ();
			return instance;
		}
	}

	private AudioSource music;
	private string musicName;

	// Until DoNotReleaseMusic is called, ReleaseSounds stops the music as well.
	private bool releaseMusic = true;

	private Dictionary<string, AudioSource> sounds = new Dictionary<string, AudioSource> ();
	private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip> ();

	void Awake()
	{
		// Only the component goes, in case its object carries others.
		if (instance != null && instance != this) {
			Destroy (this);
			return;
		}

		instance = this;
		DontDestroyOnLoad (gameObject);

		music = gameObject.AddComponent<AudioSource> ();
		music.loop = true;

		// A scene's sounds end when another scene loads; the music goes on.
		SceneManager.sceneLoaded += (scene, mode) => StopSounds ();
	}

	AudioClip GetClip(string name)
	{
		AudioClip clip;
		if (!clips.TryGetValue (name, out clip)) {
			clip = Resources.Load<AudioClip> (name);
			clips [name] = clip;
		}

		return clip;
	}

	/// <summary>
	/// Starts the music in a loop; the same music already playing goes on. With music switched off
	/// it is only remembered, to start when music is switched on.
	/// </summary>
	public static void PlayMusic(string name)
	{
		AudioController controller = Instance;

		if (controller.musicName == name && controller.music.isPlaying)
			return;

		controller.musicName = name;
		if (controller.music.isPlaying)
			controller.music.Stop ();
		controller.music.clip = controller.GetClip (name);

		if (GameSettings.IsMusicEnabled ())
			controller.music.Play ();
	}

	public static void SetMusicVolume(float volume)
	{
		Instance.music.volume = volume;
	}

	/// <summary>
	/// From now on ReleaseSounds leaves the music playing.
	/// </summary>
	public static void DoNotReleaseMusic()
	{
		Instance.releaseMusic = false;
	}

	/// <summary>
	/// Plays the sound once, from its start; nothing plays with sounds switched off.
	/// </summary>
	public static void PlaySound(string name)
	{
		Instance.Play (name, false);
	}

	/// <summary>
	/// Plays the sounds one after another, each delay seconds after the end of the one before.
	/// </summary>
	public static void PlaySound(string[] names, float delay)
	{
		AudioController controller = Instance;
		controller.StartCoroutine (controller.PlaySequence (names, delay));
	}

	/// <summary>
	/// Plays the sound over and over until it is stopped.
	/// </summary>
	public static void PlaySoundLoop(string name)
	{
		Instance.Play (name, true);
	}

	public static void StopSound(string name)
	{
		AudioSource source;
		if (Instance.sounds.TryGetValue (name, out source) && source.isPlaying)
			source.Stop ();
	}

	public static bool IsSoundPlaying(string name)
	{
		AudioSource source;
		return Instance.sounds.TryGetValue (name, out source) && source.isPlaying;
	}

	/// <summary>
	/// Length of the sound's clip in seconds, 0 if there is no such clip.
	/// </summary>
	public static float GetSoundLength(string name)
	{
		AudioClip clip = Instance.GetClip (name);
		return clip != null ? clip.length : 0.0f;
	}

	/// <summary>
	/// Stops every sound, the loops and the sequences included, and the music too unless
	/// DoNotReleaseMusic was called.
	/// </summary>
	public static void ReleaseSounds()
	{
		AudioController controller = Instance;

		controller.StopSounds ();

		if (controller.releaseMusic) {
			if (controller.music.isPlaying)
				controller.music.Stop ();
			controller.musicName = null;
		}
	}

	/// <summary>
	/// Makes what is playing follow the switches of GameSettings.
	/// </summary>
	public static void ApplySettings()
	{
		// Nothing plays before the controller exists, so there is nothing to change.
		if (instance == null)
			return;

		if (!GameSettings.IsMusicEnabled ()) {
			if (instance.music.isPlaying)
				instance.music.Stop ();
		}
		else if (instance.musicName != null && !instance.music.isPlaying)
			instance.music.Play ();

		if (!GameSettings.IsSoundsEnabled ())
			instance.StopSounds ();
	}

	void Play(string name, bool loop)
	{
		if (!GameSettings.IsSoundsEnabled ())
			return;

		AudioSource source;
		if (!sounds.TryGetValue (name, out source)) {
			source = gameObject.AddComponent<AudioSource> ();
			source.clip = GetClip (name);
			sounds [name] = source;
		}

		// Play starts the clip over if it is already playing.
		source.loop = loop;
		source.Play ();
	}

	void StopSounds()
	{
		StopAllCoroutines ();

		foreach (AudioSource source in sounds.Values) {
			if (source.isPlaying)
				source.Stop ();
		}
	}

	IEnumerator PlaySequence(string[] names, float delay)
	{
		foreach (string name in names) {

			Play (name, false);

			yield return new WaitForSeconds (GetSoundLength (name) + delay);

		}
	}
}
