/*
 * Runs the treatment scene. Awake fills four particle pools with one disabled Backlight copy per
 * tooth, then shows the patient child and lip colour matching the buffered Animal value. The spawn
 * methods switch on a disease object inside a tooth's child hierarchy, move that tooth's pool
 * entry onto it and report the disease to SpawnManager. Black and broken teeth also place implants
 * or parts into numbered slots, and the slots are padded up to five with random decoys. Napkin
 * methods move instrument napkins between cached aligned positions and their GR_Alignment start
 * positions. Finish starts a countdown in Update that fades bracket napkins and then loads the
 * next scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;
using OBTAVEL_Prototype;

public class DentistsCabinet : MonoBehaviour
{
    public GameObject CoolTooth;
    public Transform Patients;
    public List<Transform> Napkins;
    [Header("Instruments Napkins")]
    public Transform Drill;
    public Transform Water;
    public Transform WaterStart;
    public Transform Lighter;
    public Transform Glass;
    public Transform Sailprobe;
    public Transform Toothparts;
    public Transform Dandruff;
    public Transform SalivaI;
    public Transform Probe;
    public Transform Toothbrush;
    public Transform Syringe;
    public Transform Spray;
    public Transform Nippers;
    public Transform[] Saliva;
    /// <summary>
    /// A tooth's index here is also its index into each particle pool.
    /// </summary>
    public List<Tooth> Tooths;
    public List<Transform> ToothsParts;
    /// <summary>
    /// SpawnBroken fills slots 0 to 4 and SetBroken uses one slot per listed tooth, so this list
    /// needs at least five entries, or as many as there are listed teeth if that is more.
    /// </summary>
    public List<Transform> ToothsPartsPositions;
    public List<Transform> ToothsImplantsPositions;
    public InstrumentState[] Instruments;
    public float[] SalivasPoints;
    /// <summary>
    /// Allocated in Start with ten entries and indexed by napkin position, so it covers at most ten
    /// napkins.
    /// </summary>
    Vector2[] newNapkinsPos;
    public bool canTreate;
    public bool WithoutYellow;

    public static DentistsCabinet Instance;

    public Transform ImplantsContainer;
    public Transform PartsContainer;
    public SmellsCloud FirstCloud;
    public SmellsCloud SecondCloud;
    public GameObject Backlight;
    public Dictionary<int, Transform> CariesBacklights;
    public List<GameObject> CariesParticlesPull;
    public List<GameObject> SealParticlesPull;
    public List<GameObject> GarbageParticlesPull;
    public List<GameObject> GymParticlesPull;
    public Transform ParticlesContainer;

    public GameObject TestEventSystem;

    void Awake()
    {
        // Each pass appends one copy to each of the four pools. Pool entry i therefore belongs to
        // Tooths[i] only if the pools start empty.
        foreach (Tooth item in Tooths)
        {
            GameObject backlightCopy = Instantiate(Backlight);
            backlightCopy.SetActive(false);
            backlightCopy.transform.SetParent(ParticlesContainer);
            CariesParticlesPull.Add(backlightCopy);

            backlightCopy = Instantiate(Backlight);
            backlightCopy.SetActive(false);
            backlightCopy.transform.SetParent(ParticlesContainer);
            GarbageParticlesPull.Add(backlightCopy);

            backlightCopy = Instantiate(Backlight);
            backlightCopy.SetActive(false);
            backlightCopy.transform.SetParent(ParticlesContainer);
            GymParticlesPull.Add(backlightCopy);

            backlightCopy = Instantiate(Backlight);
            backlightCopy.SetActive(false);
            backlightCopy.transform.SetParent(ParticlesContainer);
            SealParticlesPull.Add(backlightCopy);
        }

        CariesBacklights = new Dictionary<int, Transform>();

        Instance = this;

        // Patient children 0 to 3 and LipsColors 0 to 3 follow the order of these cases. An
        // unrecognised name leaves every patient inactive and the lip colour unchanged.
        string animal = (string)BufferManager.GetVar(BufferManager.Vars.Animal);

        switch (animal)
        {
            case "Racoon":
                Patients.GetChild(0).gameObject.SetActive(true);
                Lips.color = LipsColors[0];
                break;
            case "Cat":
                Patients.GetChild(1).gameObject.SetActive(true);
                Lips.color = LipsColors[1];
                break;
            case "Pig":
                Patients.GetChild(2).gameObject.SetActive(true);
                Lips.color = LipsColors[2];
                break;
            case "Puma":
                Patients.GetChild(3).gameObject.SetActive(true);
                Lips.color = LipsColors[3];
                break;
        }      
    }

    void Start()
    {
        // The saliva sequence starts as soon as the scene opens.
        StartSaliva();

        AudioController.DoNotReleaseMusic();

        // Allocated here, after every Awake has run, so CashingNapkinsPosition must not be called
        // before Start.
        newNapkinsPos = new Vector2[10];

        AudioController.PlayMusic("DentistsCabinet");
        AudioController.PlaySound("hp-10");
        AudioController.SetMusicVolume(0.4f);
    }

    /// <summary>
    /// Child 0 of child 0 of a tooth holds its garbage or tartar objects. With two of them,
    /// Random.Range(0, 2) picks index 0 or 1. With none, nothing is spawned or reported.
    /// </summary>
    public void SpawnGarbage(int toothIndex)
    {
        Transform child = null;

        if (Tooths[toothIndex].transform.GetChild(0).GetChild(0).childCount == 0)
        {
            return;
        }


        if (Tooths[toothIndex].transform.GetChild(0).GetChild(0).childCount == 2)
        {
            int siblingIndex = Random.Range(0, 2);
            child = Tooths[toothIndex].transform.GetChild(0).GetChild(0).GetChild(siblingIndex);
            child.gameObject.SetActive(true);
            GarbageParticlesPull[toothIndex].transform.position = Tooths[toothIndex].transform.GetChild(0).GetChild(0).GetChild(siblingIndex).position;
            GarbageParticlesPull[toothIndex].SetActive(true);
        }
        else if (Tooths[toothIndex].transform.GetChild(0).GetChild(0).childCount == 1)
        {
            child = Tooths[toothIndex].transform.GetChild(0).GetChild(0).GetChild(0);
            child.gameObject.SetActive(true);
            GarbageParticlesPull[toothIndex].transform.position = Tooths[toothIndex].transform.GetChild(0).GetChild(0).GetChild(0).position;
            GarbageParticlesPull[toothIndex].SetActive(true);
        }

        // The object's name decides which disease is reported: "Tartar" reports Tartar, and any
        // other name reports Garbage.
        if (child.gameObject.name == "Tartar")
        {
            SpawnManager.Instance.AddDeseaseInList(Disease.Tartar);
        }
        else
        {
            SpawnManager.Instance.AddDeseaseInList(Disease.Garbage);
        }
    }

    /// <summary>
    /// Acts only when exactly two objects exist, and activates the first one named "Garbage". If
    /// neither has that name, nothing is shown or reported.
    /// </summary>
    public void SpawnGarbageOnly(int toothIndex)
    {
        if (Tooths[toothIndex].transform.GetChild(0).GetChild(0).childCount == 2)
        {
            Transform child = null;

            if (Tooths[toothIndex].transform.GetChild(0).GetChild(0).GetChild(0).name == "Garbage")
            {
                child = Tooths[toothIndex].transform.GetChild(0).GetChild(0).GetChild(0);
                child.gameObject.SetActive(true);
                GarbageParticlesPull[toothIndex].transform.position = Tooths[toothIndex].transform.GetChild(0).GetChild(0).GetChild(0).position;
                GarbageParticlesPull[toothIndex].SetActive(true);
                SpawnManager.Instance.AddDeseaseInList(Disease.Garbage);
            }
            else if (Tooths[toothIndex].transform.GetChild(0).GetChild(0).GetChild(1).name == "Garbage")
            {
                child = Tooths[toothIndex].transform.GetChild(0).GetChild(0).GetChild(1);
                child.gameObject.SetActive(true);
                GarbageParticlesPull[toothIndex].transform.position = Tooths[toothIndex].transform.GetChild(0).GetChild(0).GetChild(1).position;
                GarbageParticlesPull[toothIndex].SetActive(true);
                SpawnManager.Instance.AddDeseaseInList(Disease.Garbage);
            }
        }
    }

    public void SpawnCaries(int toothIndex)
    {
        if (Tooths[toothIndex].transform.GetChild(0).GetChild(1) != null)
        {
            // Child 1 of the tooth's container is shown as caries only when it is named "Caries".
            if (Tooths[toothIndex].transform.GetChild(0).GetChild(1).name == "Caries")
            {
                Tooths[toothIndex].transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
                CariesParticlesPull[toothIndex].transform.position = Tooths[toothIndex].transform.GetChild(0).GetChild(1).position;
                CariesParticlesPull[toothIndex].SetActive(true);
                SpawnManager.Instance.AddDeseaseInList(Disease.Caries);
            }
        }
    }

    public void SpawnYellow(int toothIndex)
    {
        Tooths[toothIndex].SetYellow();
        SpawnManager.Instance.AddDeseaseInList(Disease.Yellow);
    }

    /// <summary>
    /// Listed tooth k gets its real implant in slot k. Decoy implants from random teeth then fill
    /// the slots after the last used one, up to slot 4. For example, {3, 7} fills slots 0 and 1,
    /// and decoys are tried in slots 2 to 4. With no arguments, lastImplantIndex goes from 0 to 1,
    /// so slot 0 is left empty.
    /// </summary>
    public void SpawnBlack(params int[] toothsIndexes)
    {
        int lastImplantIndex = 0;
        List<int> randomLastImplantIndexes = toothsIndexes.ToList();

        for (int i = 0; i < toothsIndexes.Length; i++)
        {
            SetBlack(toothsIndexes[i], i);

            SpawnManager.Instance.AddDeseaseInList(Disease.Black);

            lastImplantIndex = i;
        }

        // With five or more listed teeth, no decoys are placed.
        if (toothsIndexes.Length<5)
        {
            lastImplantIndex++;
            for (int i = lastImplantIndex; i < 5; i++)
            {
                int randomToothIndex = Random.Range(0, Tooths.Count);
                
                // A random pick that lands on a listed tooth, or on one already picked, leaves that
                // slot empty instead of retrying.
                if (randomLastImplantIndexes.Contains(randomToothIndex))
                {
                    continue;
                }

                Tooths[randomToothIndex].Implant.gameObject.SetActive(true);
                Tooths[randomToothIndex].Implant.position = ToothsImplantsPositions[i].position;
                Tooths[randomToothIndex].Implant.SetParent(ToothsImplantsPositions[i]);
                Tooths[randomToothIndex].Implant.GetComponent<ImplantMovable>().ResetRotation();
                // Decoys lose their tag, which sets them apart from real implants placed by
                // SetBlack.
                Tooths[randomToothIndex].Implant.tag = "Untagged";
                // A tooth whose implant is a decoy already is not picked again.
                randomLastImplantIndexes.Add(randomToothIndex);
            }
        }
    }

    /// <summary>
    /// Marks a tooth black by moving it to layer 25 and showing child 3 of its container. It also
    /// places the tooth's implant in the given slot and puts the gym particles on the black
    /// overlay.
    /// </summary>
    void SetBlack(int toothIndex, int positionIndex)
    {
        Tooths[toothIndex].SetBlack();
        Tooths[toothIndex].gameObject.layer = 25;
        Tooths[toothIndex].transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
        Tooths[toothIndex].Implant.gameObject.SetActive(true);
        Tooths[toothIndex].Implant.position = ToothsImplantsPositions[positionIndex].position;
        Tooths[toothIndex].Implant.SetParent(ToothsImplantsPositions[positionIndex]);
        Tooths[toothIndex].Implant.GetComponent<ImplantMovable>().ResetRotation();

        GymParticlesPull[toothIndex].transform.position = Tooths[toothIndex].transform.GetChild(0).GetChild(3).position;
        GymParticlesPull[toothIndex].SetActive(true);

        // Builds a red copy of the tooth sprite, drawn one sorting order below the tooth. It is
        // stored as Tooth.Indicator with its renderer disabled, so it stays hidden until something
        // enables it.
        GameObject indicator = new GameObject();
        // The indicator starts under the tooth's parent so that copying localScale matches the
        // tooth in the same space. SetParent then moves it under the tooth while keeping its world
        // pose.
        indicator.transform.SetParent(Tooths[toothIndex].transform.parent);
        SpriteRenderer sr = indicator.AddComponent<SpriteRenderer>();
        SpriteRenderer toothSR = Tooths[toothIndex].GetComponent<SpriteRenderer>();
        sr.color = Color.red;
        sr.sprite = toothSR.sprite;
        sr.flipX = toothSR.flipX;
        sr.flipY = toothSR.flipY;
        sr.sortingLayerName = toothSR.sortingLayerName;
        sr.sortingOrder = toothSR.sortingOrder - 1;
        indicator.transform.localScale = Tooths[toothIndex].transform.localScale;
        indicator.transform.rotation = Tooths[toothIndex].transform.rotation;
        indicator.transform.position = Tooths[toothIndex].transform.position;
        Tooths[toothIndex].Indicator = indicator.transform;
        indicator.transform.SetParent(Tooths[toothIndex].transform);
        sr.enabled = false;
    }

    /// <summary>
    /// Uses the same slot layout as SpawnBlack, including an empty slot 0 when called with no
    /// arguments. Decoy parts have no uniqueness check, so a listed tooth or a repeated random
    /// tooth can supply more than one part. Decoys are not added to ToothsParts or assigned to
    /// Tooth.Part.
    /// </summary>
    public void SpawnBroken(params int[] toothsIndexes)
    {
        int lastPartIndex = 0;

        for (int i = 0; i< toothsIndexes.Length; i++)
        {
            SetBroken(toothsIndexes[i], i);

            SpawnManager.Instance.AddDeseaseInList(Disease.Partless);

            lastPartIndex = i;
        }

        if (toothsIndexes.Length < 5)
        {
            lastPartIndex++;
            for (int i = lastPartIndex; i < 5; i++)
            {
                int randomToothIndex = Random.Range(0, Tooths.Count);
                
                GameObject toothPart = Instantiate(Tooths[randomToothIndex].PartPrefab);
                toothPart.name = "Part";
                toothPart.SetActive(true);
                toothPart.transform.SetParent(ToothsPartsPositions[i], true);
                toothPart.transform.position = ToothsPartsPositions[i].position;
                // Start position and scale are recorded before the shrink. A part at scale 1 is
                // shown at 0.4, while its StartScale stays 1.
                toothPart.GetComponent<MovableObject>().startPosition = toothPart.transform.localPosition;
                toothPart.GetComponent<MovableObject>().StartScale = toothPart.transform.localScale;

                toothPart.transform.localScale = toothPart.transform.localScale * 0.4f;
            }
        }
    }

    void SetBroken(int toothIndex,int positionIndex)
    {
        // The real part becomes the tooth's Part, joins ToothsParts, and the tooth switches to its
        // broken sprite.
        GameObject toothPart = Instantiate(Tooths[toothIndex].PartPrefab);
        toothPart.name = "Part";
        toothPart.SetActive(true);
        Tooths[toothIndex].SetBrokenSprite();
        Tooths[toothIndex].Part = toothPart.transform;
        // The world pose is kept on reparenting, then the part snaps to the slot's position.
        Tooths[toothIndex].Part.SetParent(ToothsPartsPositions[positionIndex], true);
        Tooths[toothIndex].Part.position = ToothsPartsPositions[positionIndex].position;
        Tooths[toothIndex].Part.GetComponent<MovableObject>().startPosition = Tooths[toothIndex].Part.localPosition;
        ToothsParts.Add(Tooths[toothIndex].Part);
        Tooths[toothIndex].Part.GetComponent<MovableObject>().StartScale = Tooths[toothIndex].Part.localScale;

        Tooths[toothIndex].Part.localScale = Tooths[toothIndex].Part.localScale * 0.4f;
    }
    bool StartCountdown;
    public SpriteRenderer Lips;
    public List<Color32> LipsColors;
    bool isNapkinsFadeStarted;
    public float CountdownValue;
    bool NextScene;
    /// <summary>
    /// Counts seconds only after Finish. Past 4 s, each bracket napkin's child 1 fades to alpha
    /// 0.43 over 4.5 s. Past 8 s, the brackets are hidden, Cabitet is set to "Final" and "hp-26"
    /// plays. The scene switches once the sound's length plus 1 s has passed. The two flags make
    /// each step happen once.
    /// </summary>
    void Update()
    {
        if (StartCountdown)
        {
            CountdownValue += Time.deltaTime;

            if (!isNapkinsFadeStarted && CountdownValue > 4f)
            {
                isNapkinsFadeStarted = true;

                for (int i = 0; i < SpawnManager.Instance.BracketsNapkins.Count; i++)
                {
                    SpawnManager.Instance.BracketsNapkins[i].GetChild(1).gameObject.SetActive(true);
                    SpawnManager.Instance.BracketsNapkins[i].GetChild(1).gameObject.GetComponent<SpriteRenderer>().DOFade(43f / 100, 4.5f);
                }
            }

            if (CountdownValue > 8f && !NextScene)
            {
                SpawnManager.Instance.HideBrackets();
                NextScene = true;

                AudioController.ReleaseSounds();

                AudioController.PlaySound("hp-26");
                BufferManager.SetVar(BufferManager.Vars.Cabitet, "Final");
                DOVirtual.DelayedCall(AudioController.GetSoundLength("hp-26") + 1, () => { SceneLoader.Instance.SwitchToScene(Scenes.DentistsCabinetPatients); });
            }
        }
    }

    public void CoolToothShow()
    {
        AudioController.ReleaseSounds();
        AudioController.PlaySound("hp-39");
    }

    public void Finish()
    {
        StartCountdown = true;
    }

    /// <summary>
    /// Kills the fades and makes the overlays fully transparent, then clears the fade flag and the
    /// timer. NextScene is not cleared, so a scene switch already triggered is not triggered again.
    /// </summary>
    public void ResetCountdown()
    {
        for (int i = 0; i < SpawnManager.Instance.BracketsNapkins.Count; i++)
        {
            SpawnManager.Instance.BracketsNapkins[i].GetChild(1).gameObject.GetComponent<SpriteRenderer>().DOKill();
            SpawnManager.Instance.BracketsNapkins[i].GetChild(1).gameObject.GetComponent<SpriteRenderer>().color = new Color32(0,0,0,0);

        }
        isNapkinsFadeStarted = false;
        StartCountdown = false;
        CountdownValue = 0;
    }

    /// <summary>
    /// Moves each napkin to its entry in newNapkinsPos, so CashingNapkinsPosition must run first,
    /// or the napkins go to (0, 0). The saliva tube starts indicating at 5 s, which is 2.5 s after
    /// the 2.5 s moves end.
    /// </summary>
    public void ShowInstruments()
    {
        DOVirtual.DelayedCall(1.2f, () =>
         {
             AudioController.PlaySound("Poyav instrym");
         });

        for (int i = 0; i < Napkins.Count; i++)
        {
            Napkins[i].DOMove(newNapkinsPos[i], 2.5f).SetEase(Ease.InOutBack);
        }

        DOVirtual.DelayedCall(5f, () => { SalivaTube.Instance.StartIndicate(); });
    }

    public void HideInstruments()
    {

        for (int i = 0; i < Napkins.Count; i++)
        {
            // Returns every napkin to its GR_Alignment StartPosition with the same ease and
            // duration used to show it.
            Napkins[i].DOMove(Napkins[i].GetComponent<GR_Alignment>().StartPosition, 2.5f).SetEase(Ease.InOutBack);
        }

    }

    /// <summary>
    /// Compares by reference, so only a Transform that is in Napkins moves back.
    /// </summary>
    public void HideInstrument(Transform napkin)
    {

        for (int i = 0; i < Napkins.Count; i++)
        {
            if (Napkins[i] == napkin)
                Napkins[i].DOMove(Napkins[i].GetComponent<GR_Alignment>().StartPosition, 2.5f).SetEase(Ease.InOutBack);
        }

    }

    public void CashingNapkinsPosition()
    {
        for (int i = 0; i < Napkins.Count; i++)
        {
            // Stores each napkin's aligned target by index, so the targets match the order of
            // Napkins.
            newNapkinsPos[i] = Napkins[i].GetComponent<GR_Alignment>().GetAlignedPosition();
        }
    }

    /// <summary>
    /// Places a napkin at fixed world coordinates. An unrecognised vertical string gives y 0, and
    /// an alignment other than left or right gives x 0. ResetStartPos runs only after the napkin
    /// has been moved.
    /// </summary>
    public void ChangeNapkinAlignmentPosition(Transform napkin, GR_Alignment.hAlignment alignment, string vertPosition)
    {
        napkin.GetComponent<GR_Alignment>().hAlign = alignment;

        float horizPos = 0;
        float vertPos = 0;

        switch (vertPosition)
        {
            case "top":
                vertPos = 1.82f;
                break;
            case "center":
                vertPos = -0.68f;
                break;
            case "bottom":
                vertPos = -3.18f;
                break;

        }
        switch (alignment)
        {
            case GR_Alignment.hAlignment.left:
                horizPos = -10.3f;
                break;
            case GR_Alignment.hAlignment.right:
                horizPos = 10.3f;
                break;
        }

        napkin.position = new Vector2(horizPos, vertPos);
        napkin.GetComponent<GR_Alignment>().ResetStartPos();
    }

    /// <summary>
    /// After 2 s, saliva slides to SalivasPoints[1] over a random 5–10 s and all instruments are
    /// disabled. After 9 s more, Saliva[1]'s children 3, 2, 1 and 0 are shown one at a time, for
    /// 0.5, 0.6 and 0.4 s, ending on child 0.
    /// </summary>
    public IEnumerator SalivasShowing()
    {
        Saliva[0].gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);

        Saliva[0].DOLocalMoveY(SalivasPoints[1], Random.Range(5f, 10f));

        for (int i = 0; i < Instruments.Length; i++)
        {
            Instruments[i].State = InstrumentsStates.Disabled;
        }
        yield return new WaitForSeconds(9f);

        Saliva[1].GetChild(3).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        Saliva[1].GetChild(3).gameObject.SetActive(false);
        Saliva[1].GetChild(2).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.6f);

        Saliva[1].GetChild(2).gameObject.SetActive(false);
        Saliva[1].GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.4f);

        Saliva[1].GetChild(1).gameObject.SetActive(false);
        Saliva[1].GetChild(0).gameObject.SetActive(true);
    }

    public void StartSaliva()
    {
        // Kills any running tween on the saliva before the sequence restarts.
        Saliva[0].DOKill();

        StartCoroutine(SalivasShowing());
    }

    /// <summary>
    /// Re-enables the instruments and stops every coroutine on this component, which ends
    /// SalivasShowing. DOVirtual delayed calls are tweens, so they keep running. It then hides all
    /// four frames and slides the saliva back to SalivasPoints[0] over 5 s before deactivating it.
    /// </summary>
    public void StopSaliva()
    {
        for (int i = 0; i < Instruments.Length; i++)
        {
            Instruments[i].State = InstrumentsStates.AtStart;
        }

        Saliva[0].DOKill();
        StopAllCoroutines();

        Saliva[1].GetChild(0).gameObject.SetActive(false);
        Saliva[1].GetChild(1).gameObject.SetActive(false);
        Saliva[1].GetChild(2).gameObject.SetActive(false);
        Saliva[1].GetChild(3).gameObject.SetActive(false);

        Saliva[0].DOLocalMoveY(SalivasPoints[0], 5f).
        OnComplete(() =>
        {
            Saliva[0].gameObject.SetActive(false);
        });

        // In this mode the other instruments are switched off and water is switched on.
        if (WithoutYellow)
        {
            Probe.GetChild(0).GetComponent<Probe>().Deactivate();
            Dandruff.GetChild(0).GetComponent<Dandruff>().Deactivate();
            Spray.GetChild(2).GetComponent<SprayEnabler>().Deactivate();
            Nippers.GetChild(0).GetComponent<Nippers>().Deactivate();
            Syringe.GetChild(0).GetComponent<Syringe>().Deactivate();
            Instance.WaterStart.GetChild(0).GetComponent<Water>().Activate();

            AudioController.ReleaseSounds();
            AudioController.PlaySound("hp-41");
        }
    }

    public void Res()
    {
        // Reloads the scene by name, which resets all of its state.
        Application.LoadLevel("DentistsCabinet");
    }

    public void WaterMinigame()
    {

    }
}
