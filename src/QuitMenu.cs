/*
 * Drives the quit confirmation. While enabled, it listens to KeyListener, and Escape, like Cancel,
 * calls ShowMenu. OK quits the application. Start puts it in the hidden state.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class QuitMenu : MonoBehaviour {

	bool isMoving = false;
	bool menuShown = false;

	public GraphicRaycaster PanelRaycaster;

	public GameObject BackObject;
	public RectTransform QuitMenuPanel;

	public Image BackPanel;

	Vector2 MenuShift = new Vector2(0.0f, 1000.0f);
	float TargetAlpha = 0.8f;
	float AnimationDuration = 0.25f;

	public void ProcessKey(KeyCode key)
	{
		if (key == KeyCode.Escape)
			ShowMenu ();
	}
	
	// Use this for initialization
	void Awake () {

  }

  Sequence seq;

	// Use this for initialization
	void Start () {

		// Hidden state: back object off, no raycasts on the panel, a fully transparent back panel,
		// and the panel shifted 1000 units up.
		BackObject.SetActive(false);
		PanelRaycaster.enabled = false;
		BackPanel.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		QuitMenuPanel.localPosition = MenuShift;

		isMoving = menuShown = false;
	}

	void OnEnable()
	{
		KeyListener.OnKeyPressed += ProcessKey;
	}
	
	void OnDisable()
	{
		KeyListener.OnKeyPressed -= ProcessKey;
	}

	public void OkPressed()
	{
		Application.Quit ();
	}

	public void CancelPressed()
	{
		ShowMenu ();
	}

	/// <summary>
	/// Ends a move; after a hide it also deactivates the back object.
	/// </summary>
	void Callback()
  {
    isMoving = false;

		if (!menuShown)
			BackObject.SetActive (false);
		
	}

}
