/*
 * Button handlers that load the scene named in SceneName, or reset the saved level to 1 through
 * ProgressManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneSkipManager : MonoBehaviour
{
    public string SceneName;

    public void SwitchToScene()
    {
        SceneManager.LoadScene(SceneName);
    }

    public void ResetProgress()
    {
        ProgressManager.SetLevel(1);
    }
}
