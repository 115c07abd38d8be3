using UnityEngine;
using UnityEngine.SceneManagement;

public class RateScene : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // Opens the rate-the-app dialogue as soon as this scene starts.
        RateMePlugin.RateMeModule.Instance.ShowDialogue(true);
    }
}
