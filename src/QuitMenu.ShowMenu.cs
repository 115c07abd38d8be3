using UnityEngine;
using DG.Tweening;

public partial class QuitMenu {

	/// <summary>
	/// Toggles the quit menu: the panel slides down into its slot while the backdrop darkens to
	/// TargetAlpha, or slides back up by MenuShift while the backdrop clears.
	/// </summary>
	public void ShowMenu()
	{
		// Kills a running slide so a quick second press reverses from the current position.
		if (seq != null && isMoving)
			seq.Kill ();

		menuShown = !menuShown;
		isMoving = true;

		// The backdrop is shown before sliding in; Callback hides it after sliding out.
		if (menuShown)
			BackObject.SetActive (true);

		// The menu's buttons take clicks only while it is shown.
		PanelRaycaster.enabled = menuShown;

		seq = DOTween.Sequence ();

		seq.Join (QuitMenuPanel.DOLocalMove (menuShown ? Vector2.zero : MenuShift, AnimationDuration));
		seq.Join (BackPanel.DOFade (menuShown ? TargetAlpha : 0.0f, AnimationDuration));

		seq.AppendCallback (Callback);

		// The menu also opens over a paused game.
		seq.SetUpdate (true);
	}

}
