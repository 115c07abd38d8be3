/*
 * Runs the first cabinet scene. Start activates the patient child that matches the Animal buffer
 * value. It then either shows the final joyful pose when Cabitet is "Final", or plays the Cartoon
 * intro, which ends by loading the DentistsCabinet scene. The price sequence chains by timed
 * callbacks: PeppaLookAtAndTalk leads to ShowPrice and then Price.StartToSay, and HidePrice slides
 * the price away, plays a random advice line and sends the patient off when the line ends.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using OBTAVEL_Prototype;
using Firebase.Analytics;

public class DentistsCabinetFirst : MonoBehaviour
{
    public Transform Patients;

    public Animator Peppa;

    public SpriteRenderer Case;

    public Transform PeppasPupil1;
    public Transform PeppasPupil2;

    public Transform PriceTransform;

    public SpriteRenderer Fader;

    public List<Sprite> Brackets;

    private GameObject patietn;

    private bool isHided = false;

    /// <summary>
    /// Set in Awake, so the most recently woken instance is the one other code reaches.
    /// </summary>
    public static DentistsCabinetFirst Instance;

    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        Peppa.SetTrigger("CabinetIdle");

        // The Animal value maps to child 0 (Racoon), 1 (Cat), 2 (Pig) or 3 (Puma). It must be one
        // of these four, otherwise patietn stays null and the Animator calls on it below fail.
        if ((string)BufferManager.GetVar(BufferManager.Vars.Animal) == "Racoon")
        {
            patietn = Patients.GetChild(0).gameObject;
            patietn.SetActive(true);
        }
        else if ((string)BufferManager.GetVar(BufferManager.Vars.Animal) == "Cat")
        {
            patietn = Patients.GetChild(1).gameObject;
            patietn.SetActive(true);
        }
        else if ((string)BufferManager.GetVar(BufferManager.Vars.Animal) == "Pig")
        {
            patietn = Patients.GetChild(2).gameObject;
            patietn.SetActive(true);
        }
        else if ((string)BufferManager.GetVar(BufferManager.Vars.Animal) == "Puma")
        {
            patietn = Patients.GetChild(3).gameObject;
            patietn.SetActive(true);
        }

        // Final mode returns before Cartoon starts, so the scene stays put and the music volume is
        // left unchanged.
        if ((string)BufferManager.GetVar(BufferManager.Vars.Cabitet) == "Final")
        {
            Case.enabled = false;

            Camera.main.orthographicSize = 1.5f;
            Camera.main.transform.position = new Vector3(0.74f, 0.78f, -150f);

            patietn.GetComponent<Animator>().SetTrigger("Joy");
            AudioController.PlaySound("Сияние зубов");

            return;
        }

        StartCoroutine(Cartoon());

        AudioController.SetMusicVolume(0.4f);
    }


    private void GetDeseasesList()
    {
        // The cast requires the Deseases buffer value to be a Dictionary<Disease, int> or null.
        Dictionary<Disease, int> diseaseCounts = (Dictionary<Disease, int>)BufferManager.GetVar(BufferManager.Vars.Deseases);
    }

    #region Price

    public void PeppaLookAtAndTalk()
    {
        // Fixed pupil offsets make Peppa look toward the price before she speaks.
        PeppasPupil1.localPosition = new Vector2(-0.27f, 0.335f);
        PeppasPupil2.localPosition = new Vector2(-0.067f, 0.285f);

        Peppa.SetTrigger("Talk");
        AudioController.ReleaseSounds();
        AudioController.PlaySound("hp-43");

        // Waiting for the clip's length makes the price appear only after the voice line ends.
        DOVirtual.DelayedCall(AudioController.GetSoundLength("hp-43"), () =>
        {
            Peppa.SetTrigger("CabinetIdle");

            ShowPrice();
        });
    }


    public void ShowPrice()
    {
        Fader.enabled = true;
        // The sound plays 1 s into the 2 s slide, and the price starts speaking only once the
        // slide completes.
        DOVirtual.DelayedCall(1f, () =>
        {
            AudioController.PlaySound("Poyav zyita");
        });
        PriceTransform.DOMove(new Vector2(-2.52f, 0.1f), 2.0f).SetEase(Ease.OutQuint).OnComplete(() =>
        {
            Price.Instance.StartToSay();
        });
    }

    public void HidePrice()
    {
        // The guard is never cleared here, so the hide sequence runs at most once per instance.
        if (isHided)
        {
            return;
        }
        isHided = true;
        DOVirtual.DelayedCall(0.8f, () =>
        {
            Fader.enabled = false;
            PriceTransform.DOMove(new Vector2(-2.52f, 10.17f), 2.0f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                Peppa.SetTrigger("Talk");

                // SayAdvice returns the clip length, which becomes the delay, so the patient
                // leaves as the advice ends.
                DOVirtual.DelayedCall(SayAdvice(), () =>
                {   
                    patietn.GetComponent<Animator>().SetTrigger("GoAway");

                    Peppa.SetTrigger("CabinetIdle");
                });
            });
        });
    }

    public float SayAdvice()
    {
        // The int overload of Range excludes the maximum, so adviceIndex is 0 to 5 and matches
        // the six cases. adviceLength therefore never stays 0.
        int adviceIndex = UnityEngine.Random.Range(0, 6);
        float adviceLength = 0;
        switch (adviceIndex)
        {
            case 0:
                PlaySound("hp-27");
                adviceLength = AudioController.GetSoundLength("hp-27");
                break;

            case 1:
                PlaySound("hp-28");
                adviceLength = AudioController.GetSoundLength("hp-28");
                break;

            case 2:
                PlaySound("hp-29");
                adviceLength = AudioController.GetSoundLength("hp-29");
                break;

            case 3:
                PlaySound("hp-30");
                adviceLength = AudioController.GetSoundLength("hp-30");
                break;

            case 4:
                PlaySound("hp-31");
                adviceLength = AudioController.GetSoundLength("hp-31");
                break;


            case 5:
                PlaySound("hp-32");
                adviceLength = AudioController.GetSoundLength("hp-32");
                break;
        }
        return adviceLength;
    }

    #endregion

    /// <summary>
    /// The total run time is about 1 s, plus the hp-9 length, plus 3 s before the scene switch. The
    /// mouth-open sound starts 1 s into the final 3 s wait.
    /// </summary>
    IEnumerator Cartoon()
    {
        yield return new WaitForSeconds(1f);

        AudioController.PlaySound("hp-9");
        Peppa.SetTrigger("Talk");

        yield return new WaitForSeconds(AudioController.GetSoundLength("hp-9"));
        // Clears a Talk trigger that is still pending so the animator does not replay it after
        // switching to idle.
        Peppa.ResetTrigger("Talk");
        Peppa.SetTrigger("CabinetIdle");

        DOVirtual.DelayedCall(1f, () =>
        {
            AudioController.PlaySound("Otkr rta pasi");
        });

        patietn.GetComponent<Animator>().SetTrigger("MouthOpen");

        yield return new WaitForSeconds(3.0f);

        SceneLoader.Instance.SwitchToScene(Scenes.DentistsCabinet);
    }



    /// <summary>
    /// Releases other sounds first so voice lines do not overlap.
    /// </summary>
    void PlaySound(string name)
    {
        AudioController.ReleaseSounds();
        AudioController.PlaySound(name);
    }
}
