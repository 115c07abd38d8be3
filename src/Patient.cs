/*
 * Drives the patient sprite. In the final cabinet, Start picks the bracket sprite from the stored
 * bracket type. SetSmile and DisableSmile swap between the mouth and the smile-with-brackets look,
 * and DisableSmile also eases the camera back. GoAway plays a one-time exit walk that advances
 * progress and loads the Cabinet scene when it ends.
 */
using DG.Tweening;
using OBTAVEL_Prototype;
using UnityEngine;

public class Patient : MonoBehaviour
{
    public bool IsInvertedMove;
    public SpriteRenderer Mouth;
    public SpriteRenderer Brackets;
    public SpriteRenderer Smile;
    public ParticleSystem SmileStar;
	
	private bool started;
	private bool IsAimStarted;

	private void Start()
	{
		if ((string)BufferManager.GetVar(BufferManager.Vars.Cabitet) == "Final")
		{
			// T1 through T6 map in order to Brackets[0] through Brackets[5]; any other value
			// leaves the sprite unchanged.
			var type = (BracketsType)(int)BufferManager.GetVar(BufferManager.Vars.BracketsType);
			switch (type)
			{
				case BracketsType.T1:
					Brackets.sprite = DentistsCabinetFirst.Instance.Brackets[0];
					break;
				case BracketsType.T2:
					Brackets.sprite = DentistsCabinetFirst.Instance.Brackets[1];
					break;
				case BracketsType.T3:
					Brackets.sprite = DentistsCabinetFirst.Instance.Brackets[2];
					break;
				case BracketsType.T4:
					Brackets.sprite = DentistsCabinetFirst.Instance.Brackets[3];
					break;
				case BracketsType.T5:
					Brackets.sprite = DentistsCabinetFirst.Instance.Brackets[4];
					break;
				case BracketsType.T6:
					Brackets.sprite = DentistsCabinetFirst.Instance.Brackets[5];
					break;
				default:
					break;
			}
		}
	}

	public void SetSmile()
	{
		SmileStar.Play();
		Mouth.enabled = false;
		Smile.enabled = true;
		Brackets.enabled = true;
	}

	public void DisableSmile()
    {
        Mouth.enabled = true;
        Smile.enabled = false;
       	Brackets.enabled = false;
        RestoreCamera();
    }

	public void RestoreCamera()
	{
		Camera.main.DOOrthoSize(5f, 2f);
		// Over 2 seconds, the camera zooms back to orthographic size 5 and pans to x=0, y=0 while
		// keeping its own z.
		Camera.main.transform.DOMove(new Vector3(0f, 0f, Camera.main.transform.position.z), 2.0f);
	}

	private void Stay()
	{
		// Guards the call so PeppaLookAtAndTalk runs at most once per patient instance.
		if(!IsAimStarted)
		{
			IsAimStarted = true;
			DentistsCabinetFirst.Instance.PeppaLookAtAndTalk();
		}
	}

	public void GoAway()
	{
		// started makes GoAway single-shot, so repeated calls cannot stack tweens or load the
		// scene twice.
		if(!started)
		{
			started = true;
			AudioController.PlaySoundLoop("Пациент уходит");
			if(IsInvertedMove)
			{
				transform.rotation = Quaternion.Euler(-4.268868f, 180, 332.9115f);
			}
			else
			{
				transform.rotation = Quaternion.Euler(0, 0, 26f);
			}
			// Two chained linear tweens: 1 second to (2.82, -2.53), then 2.5 seconds out along x
			// to 11. The level and scene changes run only after the second tween completes.
			transform.DOMove(new Vector3(2.82f, -2.53f), 1f).SetEase(Ease.Linear).OnComplete(() => 
			{
				transform.DOMoveX(11f, 2.5f).SetEase(Ease.Linear).OnComplete(() => 
				{
					Cabinet.IsSecondPlay = true;
					ProgressManager.NextLevel();
					RangChange.isRangShow = true;
					SceneLoader.Instance.SwitchToScene(Scenes.Cabinet);
				});
			});
		}
	}

	private void Jump()
	{
		AudioController.PlaySound("Пациент спрыгнул с кресла");
	}
}
