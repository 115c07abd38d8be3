/*
 * Relays calls to the Cabinet manager for phone and case actions, alternates two step sounds, and
 * chooses the next scene. That choice depends on whether a level is bought and on a first-start
 * PlayerPrefs flag.
 */
using UnityEngine;


public class PeppasController : MonoBehaviour
{
    public static PeppasController Instance;

    public Cabinet GameSceneManager;
    private bool stepInverse = false;
    [HideInInspector]
    public bool stopSteps = false;

    void Awake()
    {
        // Each Awake overwrites Instance, so the last one loaded wins.
        Instance = this;
    }

    public void PhoneLifting()
    {
        GameSceneManager.PhoneLifting();
    }

    public void PhoneDroping()
    {
        GameSceneManager.PhoneDroping();
    }

    public void CaseLifting()
    {
        GameSceneManager.CaseLifting();
    }

    public void SayAllo()
    {
        GameSceneManager.SayAllo();
    }

    public void StartNextScene()
    {
        

        // Picks one of four names exactly as Corridor.Start does and stores them the same way.
        var rnd = Random.Range(0, 4);
        string animal = string.Empty;
        switch (rnd)
        {
            case 0:
                animal = "Racoon";
                break;
            case 1:
                animal = "Cat";
                break;
            case 2:
                animal = "Pig";
                break;
            case 3:
                animal = "Puma";
                break;
            default:
                break;
        }

        BufferManager.SetVar(BufferManager.Vars.Animal, animal);
        BufferManager.SetVar(BufferManager.Vars.Cabitet, "Start");



        SetRandomLevel();
    }


    public void Step()
    {
        if (stopSteps)
            return;
        
        // Toggling before the check alternates the two step sounds, starting with the first.
        stepInverse = !stepInverse;
        if (stepInverse)
            AudioController.PlaySound("Г_Шаг1");
        else
            AudioController.PlaySound("Г_Шаг2");

    }


    private void SwitchLevelNotBought()
    {
        // Random.Range(0, 1) with ints yields 0, which selects the buy panel.
        var rnd = Random.Range(0, 1);

        switch (rnd)
        {
            case 0:
                UIBuyLevel.instance.PanelByShow();
                break;

            case 1:
                OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.Lift);
                break;
        }
    }

    public void SetRandomLevel()
    {
        if (LevelBuyManager.instance.buyLevel)
            SwitchLevel();
        else
        {
            // Without a purchase, the first run, when the key is absent or set to 0, gets the next
            // scene once and sets the flag to 1; later runs go to SwitchLevelNotBought.
            if (!PlayerPrefs.HasKey("FirstStartGame"))
            {
                PlayerPrefs.SetInt("FirstStartGame", 1);
                GameSceneManager.StartNextScene();
            }
            else if(PlayerPrefs.GetInt("FirstStartGame") == 0)
            {
                PlayerPrefs.SetInt("FirstStartGame", 1);
                GameSceneManager.StartNextScene();
            }
            else
            {
                SwitchLevelNotBought();
            }   
        }
    }

    private void SwitchLevel()
    {
        GameSceneManager.StartNextScene();
    }


    /// <summary>
    /// A bought level loads the Corridor scene; otherwise the Lift scene loads.
    /// </summary>
    public void CorridorOrLiftLoad()
    {
        if (LevelBuyManager.instance.buyLevel)
            OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.Corridor);
        else
            OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.Lift);
    }
}
