using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MessageManager : MonoBehaviour
{
    public Text MessageText;
    public static MessageManager Instance;
    private Tween hideCall;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Each call schedules its own hide and cancels the one of the message before.
	/// </summary>
	public void ShowMessage(string text, float time)
	{
		MessageText.enabled = true;
		MessageText.text = text;

		// прячем текст
		hideCall.Kill();
		hideCall = DOVirtual.DelayedCall(time, () =>
		{
			MessageText.enabled = false;
		});
	}
}
