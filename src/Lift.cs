/*
 * Plays a scripted lift ride. On Start, a coroutine steps through timed sounds and floor-indicator
 * moves, fades to black, swaps the lift interior for the corridor and fades back in. When the
 * fade-in finishes, tweens open the lift, walk the character along PepasPath while switching its
 * line layer and shadow, and then load the dentist's cabinet scene. The coroutine keeps running
 * alongside those tween callbacks, so its final wait overlaps the walk.
 */
using OBTAVEL_Prototype;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Lift : MonoBehaviour
{
    public Transform StageIndicator;
    public Transform DoorIndicator;
    public Animator LiftAnimator;
    public Animator DoorAnimator;
    public GameObject corridor;
    public GameObject liftRoom;
    public Image FadeImage;
    public GameObject TestEventSystem;

    public Transform Peppa;
    public Vector3[] PepasPath;
    public SpriteRenderer Shadow;

    // Use this for initialization
    void Start()
    {
        // The shadow stays off during the ride and is enabled only while the character walks.
        Shadow.enabled = false;
        // Layer 4 is set here and again at waypoint 3, with layer 3 used in between during the
        // walk.
        Peppa.GetComponent<PeppasControllerCorridor>().SetLineLayer(4);
        StartCoroutine(Lifting());
        ShakeCamera();
        AudioController.SetMusicVolume(0.4f);
    }
    void ShakeCamera()
    {
        // A one-second shake of 0.02 units along Y, with 10 vibrations and zero randomness.
        Camera.main.DOShakePosition(1f, Vector3.up * 0.02f, 10, 0);
    }

    IEnumerator Lifting()
    {
        AudioController.PlaySound("Лифт начало нов");
        // Waits for the full length of the start clip, so the looping travel sound begins as that
        // clip ends.
        yield return new WaitForSeconds(AudioController.GetSoundLength("Лифт начало нов"));
        AudioController.PlaySoundLoop("Лифт едет нов");
        yield return new WaitForSeconds(1.1f);
        AudioController.PlaySound("Индикатор этажей");
        // There are four indicator steps 1.1 s apart, each with a sound and a new indicator
        // position.
        StageIndicator.localPosition = new Vector2(-4.507f, StageIndicator.position.y);
        yield return new WaitForSeconds(1.1f);
        AudioController.PlaySound("Индикатор этажей");
        StageIndicator.localPosition = new Vector2(-3.535f, StageIndicator.position.y);
        yield return new WaitForSeconds(1.1f);
        AudioController.PlaySound("Индикатор этажей");
        StageIndicator.localPosition = new Vector2(-5.417f, 1.62f);
        yield return new WaitForSeconds(1.1f);
        AudioController.PlaySound("Индикатор этажей");
        StageIndicator.localPosition = new Vector2(-4.465f, 1.62f);
        yield return new WaitForSeconds(0.5f);
        // Tints the door indicator green at alpha 112 of 255 and moves it.
        DoorIndicator.GetComponent<SpriteRenderer>().color = new Color32(0, 128, 0, 112);
        DoorIndicator.localPosition = new Vector2(-4.079f, -1.081f);
        AudioController.PlaySound("Zelenaya knopka");
        yield return new WaitForSeconds(2f);
        AudioController.StopSound("Лифт едет нов");
        // Fades to opaque over 0.5 s; the matching wait below makes the room swap and camera
        // change happen while the screen is covered.
        FadeImage.DOFade(1, .5f);
        yield return new WaitForSeconds(.5f);
        AudioController.PlaySound("Лифт открылся2");
        liftRoom.SetActive(false);
        corridor.SetActive(true);
        Camera.main.transform.position = new Vector3(1.36f, 1.83f, -10);
        Camera.main.orthographicSize = 3.48f;
        FadeImage.DOFade(0, .5f).OnComplete(() =>
        {
            LiftAnimator.SetBool("IsOpened", true);
            // The true argument makes the one-second delay ignore Time.timeScale.
            DOVirtual.DelayedCall(1, () =>
            {
                Peppa.GetComponent<PeppasControllerCorridor>().SetLineLayer(3);
                Peppa.GetComponent<Animator>().SetTrigger("Walk");
                Shadow.enabled = true;
                // A linear 4-second path in Sidescroller2D mode with resolution 10;
                // OnWaypointChange reports the index of each waypoint reached.
                Peppa.DOPath(PepasPath, 4f, PathType.Linear, PathMode.Sidescroller2D, 10, null).SetEase(Ease.Linear).
                    OnWaypointChange((index) =>
                    {
                        // Relies on PepasPath having at least four points; at index 3 the shadow
                        // goes off and the layer returns to 4.
                        if (index == 3)
                        {
                            Shadow.enabled = false;
                            Peppa.GetComponent<PeppasControllerCorridor>().SetLineLayer(4);
                        }
                        else if (index == 2)
                        {
                            AudioController.PlaySound("Дверь закрылась");
                            DoorAnimator.SetBool("IsOpened", false);
                        }
                    })
                    .OnComplete(() => SceneLoader.Instance.SwitchToScene(Scenes.DentistsCabinetPatients, SceneLoader.TransitionMethod.Default, -1));
            }, true);
        });

        // Counted from the start of the fade-in: 0.5 s of fade plus the 1 s delay means the walk
        // starts at 1.5 s, so this fires about 2.5 s into the walk, independently of the tween
        // chain.
        yield return new WaitForSeconds(4);
        AudioController.PlaySound("Дверь закрылась");
        AudioController.PlaySound("Лифт открылся2");
        LiftAnimator.SetBool("IsOpened", false);
    }
}
