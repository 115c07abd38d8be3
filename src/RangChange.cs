/*
 * Runs a rank screen from XP saved in PlayerPrefs. In Start, the saved XP chooses a rank sprite
 * and a fill step for the bar. Each time the static isRangShow flag is raised, Update adds 100 XP,
 * scales the window in and starts a coroutine that grows the bar toward the target. Fill progress,
 * target and XP are kept in PlayerPrefs as "Filling", "SizeFilling" and "RangXP", so the bar
 * resumes in later scenes. When the bar is full, Update plays a pop animation on the rank image
 * and stops the fill.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RangChange : MonoBehaviour
{
    public RectTransform rangWindow;
    public Image rangBarFilling;
    public Image rangMain;
    /// <summary>
    /// Static, so any script can ask for the screen without a reference; Update clears it after one
    /// use.
    /// </summary>
    public static bool isRangShow = false;
    public Sprite rang1;
    public Sprite rang2;
    public Sprite rang3;
    public Sprite rang4;
    public Sprite rang5;
    public Sprite rang6;
    public Sprite rang7;
    public Sprite rang8;
    /// <summary>
    /// Local copy of the saved XP, loaded in Start and raised by 100 on each show before it is
    /// written back.
    /// </summary>
    int rangXP;
    /// <summary>
    /// Fill units per second; at 1, a step of 0.25 takes about a quarter second of frames.
    /// </summary>
    float speedFilling = 1;
    float sizeFilling;
    bool isRangAnim;
    /// <summary>
    /// Copy of the bar's fill written by RangFilling and read by Update to detect a full bar.
    /// </summary>
    float fillAmount;
    private void Awake()
    {
        // A zero-duration tween hides the window at once, so it can grow in later.
        rangWindow.DOScale(0f, 0f);
    }
    private void Start()
    {
        // Loaded first, so an XP outside every band below, for example 50 or 250, keeps the saved
        // target and leaves the sprite unchanged.
        sizeFilling = PlayerPrefs.GetFloat("SizeFilling");
        if (PlayerPrefs.GetInt("RangXP") == 0)
        {
            // At zero XP no rank is held: Rang_0 is set to -1 and the whole bar is the target.
            PlayerPrefs.SetInt("Rang_" + 0, -1);
            sizeFilling = 1;
        }
        else if (PlayerPrefs.GetInt("RangXP") >= 100 && PlayerPrefs.GetInt("RangXP") <= 200)
        {
            rangMain.sprite = rang1;
            PlayerPrefs.SetInt("Rang_" + 0, 0);
            sizeFilling = 0.5f;
        }
        else if (PlayerPrefs.GetInt("RangXP") >= 300 && PlayerPrefs.GetInt("RangXP") <= 500)
        {
            rangMain.sprite = rang2;
            PlayerPrefs.SetInt("Rang_" + 1, 1);
            sizeFilling = 0.34f;
        }
        else if (PlayerPrefs.GetInt("RangXP") >= 600 && PlayerPrefs.GetInt("RangXP") <= 900)
        {
            rangMain.sprite = rang3;
            PlayerPrefs.SetInt("Rang_" + 2, 2);
            sizeFilling = 0.25f;
        }
        else if (PlayerPrefs.GetInt("RangXP") >= 1000 && PlayerPrefs.GetInt("RangXP") <= 1400)
        {
            rangMain.sprite = rang4;
            PlayerPrefs.SetInt("Rang_" + 3, 3);
            sizeFilling = 0.2f;
        }
        else if (PlayerPrefs.GetInt("RangXP") >= 1500 && PlayerPrefs.GetInt("RangXP") <= 2000)
        {
            rangMain.sprite = rang5;
            PlayerPrefs.SetInt("Rang_" + 4, 4);
            sizeFilling = 0.17f;
        }
        else if (PlayerPrefs.GetInt("RangXP") >= 2100 && PlayerPrefs.GetInt("RangXP") <= 2700)
        {
            rangMain.sprite = rang6;
            PlayerPrefs.SetInt("Rang_" + 5, 5);
            sizeFilling = 0.15f;
        }
        else if (PlayerPrefs.GetInt("RangXP") >= 2800 && PlayerPrefs.GetInt("RangXP") <= 3400)
        {
            rangMain.sprite = rang7;
            PlayerPrefs.SetInt("Rang_" + 6, 6);
            sizeFilling = 0.125f;
        }
        else if (PlayerPrefs.GetInt("RangXP") >= 3500 && PlayerPrefs.GetInt("RangXP") <= 4200)
        {
            rangMain.sprite = rang8;
            PlayerPrefs.SetInt("Rang_" + 7, 7);
            sizeFilling = 0.12f;
        }
        rangXP = PlayerPrefs.GetInt("RangXP");
        // A full saved bar starts over empty; otherwise the target is the saved fill plus the band's
        // step, for example 0.34 to 0.68, and is saved.
        if (PlayerPrefs.GetFloat("Filling") >= 1)
        {
            // SizeFilling is not rewritten here, so the target stays the bare band step, for
            // example 0 up to 0.5 in the first band.
            rangBarFilling.fillAmount = 0;
        }
        else
        {
            rangBarFilling.fillAmount = PlayerPrefs.GetFloat("Filling");
            sizeFilling = rangBarFilling.fillAmount + sizeFilling;
            PlayerPrefs.SetFloat("SizeFilling", sizeFilling);
        }
      


    }

    private void Update()
    {
        // This runs every frame while XP equals a threshold, so the sprite and key are rewritten
        // repeatedly; each threshold is the first XP of its rank's band in Start.
        if (PlayerPrefs.GetInt("RangXP") == 100) 
        {
            rangMain.sprite = rang1;
            PlayerPrefs.SetInt("Rang_" + 0, 0);
        }
        else if (PlayerPrefs.GetInt("RangXP") == 300)
        {
            rangMain.sprite = rang2;
            PlayerPrefs.SetInt("Rang_" + 1, 1);
        }
        else if (PlayerPrefs.GetInt("RangXP") == 600)
        {
            rangMain.sprite = rang3;
            PlayerPrefs.SetInt("Rang_" + 2, 2);
        }
        else if (PlayerPrefs.GetInt("RangXP") == 1000)
        {
            rangMain.sprite = rang4;
            PlayerPrefs.SetInt("Rang_" + 3, 3);
        }
        else if (PlayerPrefs.GetInt("RangXP") == 1500)
        {
            rangMain.sprite = rang5;
            PlayerPrefs.SetInt("Rang_" + 4, 4);
        }
        else if (PlayerPrefs.GetInt("RangXP") == 2100)
        {
            rangMain.sprite = rang6;
            PlayerPrefs.SetInt("Rang_" + 5, 5);
        }
        else if (PlayerPrefs.GetInt("RangXP") == 2800)
        {
            rangMain.sprite = rang7;
            PlayerPrefs.SetInt("Rang_" + 6, 6);
        }
        else if (PlayerPrefs.GetInt("RangXP") == 3500)
        {
            rangMain.sprite = rang8;
            PlayerPrefs.SetInt("Rang_" + 7, 7);
        }

        // A full bar plays the rank animation (the cure saved its XP already); a target of 0 stops
        // any further filling.
        if (fillAmount >= 1)
        {
            StartCoroutine(RangAnim());
            // Resetting the copy stops the animation from starting again on the next frame.
            fillAmount = 0;
            sizeFilling = 0;
        }
        // isRangShow is a static one-shot flag. The 100 XP is added and saved at once, as the fill
        // is saved while it grows.
        if (isRangShow)
        {
            rangXP = rangXP + 100;
            RangXP();
            RangWindowShow();
            // The fill target used here is the one computed in Start; the new XP changes the band
            // only at the next Start.
            StartCoroutine(RangFilling());
            isRangShow = false;
        }
    }
    void RangXP()
    {
        PlayerPrefs.SetInt("RangXP", rangXP);
    }
    void RangWindowShow()
    {
        rangWindow.DOScale(1f, 1f).SetEase(Ease.InBack);
    }
    void RangWindowHide()
    {
        // Mirrors RangWindowShow with the same ease and duration, scaling back to 0.
        rangWindow.DOScale(0f, 1f).SetEase(Ease.InBack);
    }
    IEnumerator RangFilling()
    {
        // Waits for the window's one-second scale-in. WaitForSeconds uses scaled time, so a time
        // scale of 0 would hold it here.
        yield return new WaitForSeconds(1f);
        // The fill grows by deltaTime each frame, so the last step can pass the target slightly.
        // When Update sets sizeFilling to 0, the loop ends on its next check.
        while (rangBarFilling.fillAmount < sizeFilling)
        {
            rangBarFilling.fillAmount += Time.deltaTime * speedFilling;
            fillAmount = rangBarFilling.fillAmount;
            // Saved every frame, so leaving mid-fill resumes from this value in Start.
            PlayerPrefs.SetFloat("Filling", rangBarFilling.fillAmount);
            yield return 0;
        }
    }
    /// <summary>
    /// Shrinks the rank image to 0 over 0.5 s, snaps it to scale 3, then eases it back to 1 over
    /// 0.5 s, a pop of about one second.
    /// </summary>
    IEnumerator RangAnim()
    {
        yield return new WaitForSeconds(0);
        rangMain.transform.DOScale(0f, .5f);
        yield return new WaitForSeconds(.5f);
        rangMain.transform.DOScale(3f, 0f);
        rangMain.transform.DOScale(1f, .5f);
     
    }
    public void BtnPlay()
    {

    }
  
}
