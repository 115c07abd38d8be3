/*
 * Runs the pause menu. Pausing shows a fader, sets the time scale to 0, slides the resume and main
 * menu buttons in and moves the pause button aside, and resuming undoes each step. All tweens use
 * SetUpdate(true), so they still move while time is stopped. Instance is set in Awake so other
 * scripts can reach this object.
 */
using DG.Tweening;
using OBTAVEL_Prototype;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour
{
    public RectTransform PauseButton;
    public RectTransform ResumeButton;
    public RectTransform MainMenuButton;
    public GameObject Fader;


    public bool IsPause;
    public static UIController Instance;
    Vector3 pauseButtonPosition;

    private void Awake()
    {
        pauseButtonPosition = PauseButton.anchoredPosition;
        Instance = this;
    }
    void Start()
    {
        // The time scale is global and stays set across scene loads, so a pause left at 0 would
        // otherwise freeze the new scene.
        Time.timeScale = 1;
    }

    void Update()
    {

    }

    public void BtnPause()
    {
        Fader.SetActive(true);
        Time.timeScale = 0;
        ResumeButton.DOAnchorPos(new Vector2(100, 0), 1).SetUpdate(true).SetEase(Ease.InBack);
        MainMenuButton.DOAnchorPos(new Vector2(-100, 0), 1).SetUpdate(true).SetEase(Ease.InBack);
        // The target x is minus twice the start x, for example 80 becomes -160; y stays the same.
        PauseButton.DOAnchorPos(new Vector2(-(pauseButtonPosition.x + pauseButtonPosition.x), pauseButtonPosition.y), .5f).SetUpdate(true);
        IsPause = true;
    }
    public void BtnResume()
    {
        Fader.SetActive(false);
        Time.timeScale = 1;
        // Sends the two buttons to ±470, farther than the ±100 they move to when pausing.
        ResumeButton.DOAnchorPos(new Vector2(470, 0), 1).SetUpdate(true);
        MainMenuButton.DOAnchorPos(new Vector2(-470, 0), 1).SetUpdate(true);
        PauseButton.DOAnchorPos(pauseButtonPosition, .5f).SetUpdate(true);
        IsPause = false;
    }
    public void BtnRestart()
    {
        Time.timeScale = 1;
    }
    public void BtnMainMenu()
    {
        Time.timeScale = 1;
        // The time scale is restored first, since it is global and would otherwise stay 0 in the
        // main menu.
        SceneLoader.Instance.SwitchToScene(Scenes.MainMenu);
    }
}
