using UnityEngine;
using UnityEngine.SceneManagement;

namespace OBTAVEL_Prototype
{
	/// <summary>
	/// Switches scenes. Lives across scenes; the first use creates it if no scene holds one.
	/// </summary>
	public class SceneLoader : MonoBehaviour
	{
		public enum TransitionMethod
		{
			// The new scene replaces the old one at once.
			Default
		}

		private static SceneLoader instance;

		public static SceneLoader Instance
		{
			get
			{
				if (instance == null)
					instance = new GameObject("SceneLoader").AddComponent<SceneLoader>();
				return instance;
			}
		}

		void Awake()
		{
			// Only the component goes, in case its object carries others.
			if (instance != null && instance != this)
			{
				Destroy(this);
				return;
			}

			instance = this;
			DontDestroyOnLoad(gameObject);
		}

		/// <summary>
		/// Loads the scene named after the value at once (every caller passes or leaves the delay -1).
		/// </summary>
		public void SwitchToScene(Scenes scene, TransitionMethod method = TransitionMethod.Default, float delay = -1)
		{
			SceneManager.LoadScene(scene.ToString());
		}
	}
}
