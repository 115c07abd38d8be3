using UnityEngine;
using UnityEngine.UI;
using OBTAVEL_Prototype;
using DG.Tweening;

public class SettingsPanel : MonoBehaviour, IExternalLink, IExternalLinkBuilder, IExternalLinkView {

	public delegate void Callback (bool is_shown);

	public static event Callback OnSettingsShown;


	public float anim_duration = 0.2f;
	public Ease easing = Ease.InCubic;

	public RectTransform
		pannel;

	public RectTransform ADSbox;

	public GameObject blocker;

	public bool contains_external_links = true;

	private bool pannel_shown = false;
	
	public void OnEnable(){
		CanvasBlocker.OnClick += OnBlockerClick;

		// A panel still shown registers its link again, as OnDisable took it away.
		if (pannel_shown)
			CreateLink ();


	}
	
	public void OnDisable(){
		CanvasBlocker.OnClick -= OnBlockerClick;
		
		// Keeps the links manager from holding a panel that is already disabled.
		if (pannel_shown)
			DestroyLink ();
	}
	
	private void OnBlockerClick()
	{
		ShowPannel (false, true);
	}

	void ShowPannel(bool param, bool use_tween = true)
	{
		// State is set before tweening so a click during animation reverses the target.
		pannel_shown = param;

		if (use_tween) {


			// A running slide is stopped, so two never fight and its completion is not left over;
			// the instant close's zero scale is undone.
			pannel.DOKill();
			pannel.localScale = Vector3.one;
			// Objects are activated before sliding in but deactivated only after the slide out
			// ends, so the panel stays visible while leaving.
			if (pannel_shown)
				ActivatePanelObjects(pannel_shown);

				// The panel rests at y 266 when shown and moves off to y 500 when hidden.
				pannel.DOAnchorPos (pannel_shown ? new Vector2 (0, 266) : new Vector2(0, 500), 0.7f).SetEase (easing).OnComplete(() => {
					if (!pannel_shown)
				ActivatePanelObjects(pannel_shown);
				});
		}
		else
		{
			// Without a tween the panel is scaled to zero instead of moved; the next show scales it
			// back to one.
			pannel.localScale = pannel_shown ? Vector3.one : Vector3.zero;
		ActivatePanelObjects (pannel_shown);
		}

		if (OnSettingsShown != null)
			OnSettingsShown (param);

		// The panel registers with the external links manager while open and unregisters on close.
		if (pannel_shown)
			CreateLink ();
		else
			DestroyLink ();
	}

	private void ActivatePanelObjects(bool param)
	{
		pannel.gameObject.SetActive (param);
    blocker.SetActive(param);
	}

	public void OpenSettingsPannel()
	{
		ShowPannel (!pannel_shown);
	}
		
	// External links interface implementation
	/*----------------------------------------*/
	#region IExternalLink implementation

	public bool IsStatic 
	{
		get { 
			return false;
		}
	}

	public void Show (bool param)
	{
		// The links manager can only close the panel, instantly and without animation.
		if(!param)
			ShowPannel(false, false);
	}

	#endregion

	#region IExternalLinkBuilder implementation

	public void CreateLink ()
	{
		if(contains_external_links)
			ExternalLinksManager.Instance.AddLink(this);
	}

	public void DestroyLink ()
	{
		if(contains_external_links)
			ExternalLinksManager.Instance.DeleteLink(this);
	}

	#endregion
	
	/*----------------------------------------*/
}
