/*
 * Runs the opening cutscene of the cabinet scene and counts game sessions in PlayerPrefs. Start
 * updates the counter, starts the background music and starts the speech coroutine. The public
 * methods move the scene on when called from outside: the phone and case props, the second line of
 * speech and the switch to the corridor scene. IsSecondPlay is static, so it keeps its value
 * across scene loads and picks the shorter intro.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using OBTAVEL_Prototype;

public class Cabinet : MonoBehaviour {

	public string BackMusic = "GameBackground";

	public SpriteRenderer phoneDropped;
	public SpriteRenderer caseDropped;
	public SpriteRenderer caseShadow;

	public Animator phonesAnimator;
	public Animator peppasAnimator;
	public Animator camerasAnimator;

	public Text dialog;

  bool IsStart = false;

  public static bool IsSecondPlay = false;

	void Start () {
		// The first session stores 1; each later session loads, increments and stores the count,
		// so a stored 3 becomes 4 and is mirrored into MainMenuController.
		if (!PlayerPrefs.HasKey("RateSessionCounter"))
		{
			PlayerPrefs.SetInt("RateSessionCounter", 1);
		}
		else
		{
			MainMenuController.RateSessionCounter = PlayerPrefs.GetInt("RateSessionCounter");
			MainMenuController.RateSessionCounter++;
			PlayerPrefs.SetInt("RateSessionCounter", MainMenuController.RateSessionCounter);
		}
		PlayerPrefs.Save();
			
		AudioController.PlayMusic(BackMusic);
		
		// Either branch starts CabinetSpeech once here, because on a replay PlayCabinetCartoon
		// sets IsStart and ignores any later call.
		if (!IsSecondPlay)
			StartCoroutine (CabinetSpeech ());
		else 
			PlayCabinetCartoon ();

		// The volume is set after PlayMusic.
		AudioController.SetMusicVolume (0.4f);

	}

  public void PlayCabinetCartoon() {
  
    // IsStart limits the speech to one run per instance, and only on a replay.
    if (!IsStart && IsSecondPlay) {

      IsStart = true;
        StartCoroutine (CabinetSpeech ());

    }

  }

	/// <summary>
	/// A first play waits 1 s, zooms, waits 3 s, then plays hp-2 for its full length. A replay
	/// zooms, waits 2 s and skips hp-2. Both then play hp-3, ring the phone for 2 s, trigger the
	/// answer and play the last sound 1 s later.
	/// </summary>
	IEnumerator CabinetSpeech()
	{
    
    if (!IsSecondPlay) {
      
      yield return new WaitForSeconds(1.0f);

      camerasAnimator.SetTrigger("Zoom");

      yield return new WaitForSeconds(3.0f);

      peppasAnimator.SetTrigger("AboutMe");
      AudioController.PlaySound("hp-2");

      yield return new WaitForSeconds(AudioController.GetSoundLength("hp-2"));
    
    } else {

      camerasAnimator.SetTrigger("Zoom");

      yield return new WaitForSeconds(2.0f);

      peppasAnimator.SetTrigger("AboutMe");
    }

		AudioController.PlaySound("hp-3");

		yield return new WaitForSeconds(AudioController.GetSoundLength("hp-3"));
		
		peppasAnimator.SetTrigger("Idle");
		phonesAnimator.SetBool("Ringing", true);
		
		AudioController.PlaySound("phoneRing");
		
		yield return new WaitForSeconds(2.0f);
		
		peppasAnimator.SetTrigger("PhoneAnswering");
		
		yield return new WaitForSeconds(1.0f);

		AudioController.PlaySound("Стул");

	}
	
	/// <summary>
	/// Plays hp-4, then sends the character away. Zoom is reset before Revert so a pending Zoom
	/// trigger cannot fire again.
	/// </summary>
	IEnumerator CabinetSpeechSecond()
	{

		AudioController.PlaySound("hp-4");

		yield return new WaitForSeconds(AudioController.GetSoundLength("hp-4"));

		peppasAnimator.SetTrigger("GoAway");

		camerasAnimator.ResetTrigger ("Zoom");
		camerasAnimator.SetTrigger ("Revert");
	}

	public void PhoneLifting()
	{
    // The ring is stopped only if it is still playing.
    if (AudioController.IsSoundPlaying ("phoneRing"))
		  AudioController.StopSound("phoneRing");

    // Clears the answer trigger if the animator has not consumed it yet.
    peppasAnimator.ResetTrigger ("PhoneAnswering");

		phoneDropped.sortingOrder = 15;
    phoneDropped.enabled = false;
	}

	/// <summary>
	/// Stops the ringing animation and shows the dropped phone above the order of 15 that
	/// PhoneLifting left.
	/// </summary>
	public void PhoneDroping()
	{
		phonesAnimator.SetBool("Ringing", false);
		phoneDropped.enabled = true;
		phoneDropped.sortingOrder = 20;
	}
	
	public void CaseLifting()
	{
		caseDropped.enabled = false;
		caseShadow.enabled = false;
	}

	public void SayAllo()
	{
		StartCoroutine (CabinetSpeechSecond ());
	}

	public void StartNextScene()
	{
    SceneLoader.Instance.SwitchToScene (Scenes.Corridor);
	}

}
