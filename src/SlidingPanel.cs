/*
 * Slides its own RectTransform open and closed with DOTween and can turn a Rotator half a turn. On
 * a language panel with a ScrollRect, opening also scrolls the list to the current language's
 * entry. Update copies the list's vertical position into scroll_pos each frame.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using System.Collections.Generic;
using System.Collections;

public class SlidingPanel : MonoBehaviour {
	
	protected bool sliderShown = false;
	protected bool isMoving = false;
	
	protected RectTransform Slider;
	public RectTransform Rotator;

	ScrollRect scroller;

	[Tooltip("Set y = 1 to slide up or y = -1 to slide down")]
	public Vector2 slide_direction;
	
	public float sliderDeuration = 0.5f;

	Sequence seq;

	public LangToggle[] children;
	public float scroll_pos;
	
	void Update () {

		if (scroller)
			scroll_pos = scroller.verticalNormalizedPosition;

	}

	/// <summary>
	/// Only active LangToggle objects under the scroll content are collected.
	/// </summary>
	void Awake()
	{
		Slider = GetComponent<RectTransform>();
		scroller = GetComponentInChildren<ScrollRect> ();

		if (scroller != null) {
			children = scroller.content.GetComponentsInChildren<LangToggle>(false);
		} else
			Debug.Log ("Scroller is null, not lang panel");
	}

	/// <summary>
	/// Resets to the closed state; local position zero is treated as the closed position.
	/// </summary>
	public virtual void Init()
	{
		isMoving = sliderShown = false;
		
		if(Rotator != null)
			Rotator.localRotation = Quaternion.identity;

		if (Slider != null)
			Slider.localPosition = Vector3.zero;

	}
	
	// Use this for initialization
	void Start () {

    Init();

	}

	public void ShowMenu()
	{

		// Killing a running sequence and flipping the state lets a press during a slide reverse it
		// from its current point.
		if (seq != null && isMoving)
			seq.Kill ();

		sliderShown = !sliderShown;

		// Scrolling happens only when opening, and only if a child matches the current language.
		if (sliderShown && scroller != null && children != null && children.Length > 0) {

			Languages.Language current_lang = Languages.GetLanguage ();

			int active_item = -1;

			for (int i = 0; i < children.Length; ++i) {

				if (children [i].lang == current_lang) {
					active_item = i;
					break;
				}

			}

			if (active_item >= 0)
				StartCoroutine (ScrollToActive (GetScrollPos (active_item)));

		}

    isMoving = true;

		seq = DOTween.Sequence ();

		if(Rotator != null)
			seq.Join(Rotator.DOLocalRotate(sliderShown ? new Vector3(0.0f, 0.0f, 180.0f) : Vector3.zero, sliderDeuration));

		// Opening moves one panel size along slide_direction from the position Init set; closing
		// moves back to it.
		if(Slider != null)
			seq.Join(Slider.DOLocalMove(new Vector2(
					sliderShown ? Slider.rect.width * slide_direction.x : 0.0f,
					sliderShown ? Slider.rect.height * slide_direction.y : 0.0f),
					sliderDeuration).SetEase(Ease.OutCubic)
			);

		// Runs after the joined tweens finish and clears isMoving.
		seq.AppendCallback (() => {
			
			isMoving = false;
			
		});
		
	}

	/// <summary>
	/// In this position 1 is the top and 0 is the bottom. With 6 children, item 0 gives 1, item 5
	/// gives 0, and item 2 gives 1 - 2/6 ≈ 0.67.
	/// </summary>
	private float GetScrollPos(int active_item)
	{
		float f_pos;

		if (active_item == 0)
			f_pos = 1;
		else if (active_item == children.Length - 1)
			f_pos = 0;
		else
			f_pos = 1 - (float)active_item / children.Length;

		return f_pos;

	}

	/// <summary>
	/// Waits until the end of the current frame, then sets the scroll position.
	/// </summary>
	private IEnumerator ScrollToActive(float pos)
	{
		yield return new WaitForEndOfFrame ();

		scroller.verticalNormalizedPosition = pos;

	}

  void Callback()
  {
    isMoving = false;
  }
	
}
