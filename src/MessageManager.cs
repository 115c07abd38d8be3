using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MessageManager : MonoBehaviour
{
    public Text MessageText;
    public static MessageManager Instance;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Each call schedules its own hide; an earlier call's timer can hide a newer message early.
	/// </summary>
	public void ShowMessage(string text, float time)
	{
		MessageText.enabled = true;
		MessageText.text = text;

		// прячем текст
		DOVirtual.DelayedCall(time, () =>
		{
			MessageText.enabled = false;
		});
	}
}
