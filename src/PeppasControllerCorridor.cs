/*
 * Controls the player character in the corridor through a static Instance that other scripts read.
 * Lane changes tween Y, and SetLineLayer records CurrentLine for collision checks. Hit and hearing
 * toggle Corridor.IsBuzy and the obstacle limit. Two tweened sequences leave the scene: one into
 * the lift and one back to the cabinet.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using OBTAVEL_Prototype;

public class PeppasControllerCorridor : MonoBehaviour
{
	public SpriteRenderer[] SpritesToReorder;

	public Animator AnimController;
	public bool IsHearing;
	public bool IsGoingToLift;

    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance wins.
    /// </summary>
    public static PeppasControllerCorridor Instance;

	public Transform PositionController;
	public SpriteRenderer Shadow;
	public int CurrentLine = 1;

    private bool stepInverse;

    void Awake()
    {
        Instance = this;
    }

	void OnEnable()
	{
		if(SceneManager.GetActiveScene().name == "Lift")
		{
			AnimController.SetTrigger("Idle");
		}
	}

	void Update()
	{
		
	}

	/// <summary>
	/// Only the Y position changes here; CurrentLine updates through SetLineLayer.
	/// </summary>
	public void ChangeLine(float yCoordinate)
	{
		transform.DOMoveY(yCoordinate, 0.2f).SetEase(Ease.OutBack);
		AudioController.PlaySound("UpDownPepa");
	}

	/// <summary>
	/// Adds elapsed seconds to the caller's counter through ref, so distance is measured in walking
	/// time.
	/// </summary>
	public void Walk(ref float traveledDistance)
	{
        traveledDistance += Time.deltaTime;
	}

	public void SetLineLayer(int layerIndex)
	{
		foreach(var item in SpritesToReorder)
		{
			item.sortingLayerName = $"Line_{layerIndex}";
		}

		// PappasBodyDetector compares this with a static obstacle's line.
		CurrentLine = layerIndex;
	}

	/// <summary>
	/// IsGoingToLift suppresses hits on static obstacles. After 3 s the character snaps to x 3.63
	/// and the doors open. One second later it walks in while scaling over 1 s. At the end the
	/// shadow hides, layer 4 is set and the doors close, and the Lift scene loads 1 s later.
	/// </summary>
	public void LiftOpening(Vector2 waitingPos, Vector2 openingPos)
	{
        Corridor.Instance.StopStatic();
		IsGoingToLift = true;
        transform.DOMove(waitingPos, 3f).OnComplete(() =>
        {
            AudioController.PlaySound("Лифт открылся2");
            AnimController.SetTrigger("Idle");
            transform.rotation = Quaternion.identity;
            transform.position = new Vector2(3.63f, transform.position.y);
            Corridor.Instance.LiftDoorsControll(true);
            DOVirtual.DelayedCall(1, () => { AnimController.SetTrigger("Walk"); });
            transform.DOScale(0.6689783f, 1f).SetDelay(1);

            transform.DOMove(openingPos, 1f).SetDelay(1).OnComplete(() =>
            {
                Shadow.enabled = false;
                AnimController.SetTrigger("Idle");
                SetLineLayer(4);
                Corridor.Instance.LiftDoorsControll(false);
                AudioController.PlaySound("Лифт открылся2");

                DOVirtual.DelayedCall(1, () => { SceneLoader.Instance.SwitchToScene(Scenes.Lift, SceneLoader.TransitionMethod.Default); });
            });
        });
	}

    public void IsNotBuzy()
    {
        Corridor.Instance.IsBuzy = false;
        Instance.IsHearing = false;
    }

	public void Hit()
	{
        Corridor.Instance.DecreaseMaxObstacles();
        Corridor.Instance.IsBuzy = true;
		AnimController.SetTrigger("Hit");
		// Setting IsHearing makes the body detector ignore further static-obstacle contacts until
		// IsNotBuzy or EndHearing clears it.
		Instance.IsHearing = true;

	}

    public void Step()
    {
        // stepInverse starts false, so the first call plays Г_Шаг1 and the two sounds alternate
        // after that.
        stepInverse = !stepInverse;
        if(stepInverse)
            AudioController.PlaySound("Г_Шаг1");
        else
            AudioController.PlaySound("Г_Шаг2");
    }

    public void BeginSad()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y - 0.3f);
        transform.DOKill();
        AnimController.SetBool("BeginSad", true);
    }

    public void GoAway()
    {
        transform.rotation = Quaternion.identity;
        StartCoroutine(GoBack());
    }

    public void FixPosition()
    {
        transform.position = new Vector3(-4f, transform.position.y, transform.position.z);
    }

    /// <summary>
    /// LoadCabinet runs in parallel and switches scenes once the hp-8 sound has finished,
    /// regardless of how far the 10 s walk to x -12 has got.
    /// </summary>
    public IEnumerator GoBack()
    {
        AudioController.PlaySound("hp-8");
        StartCoroutine(LoadCabinet());
        Corridor.Instance.FadeScreen(5f);
        yield return new WaitForSeconds(0.1f);
        transform.DOMoveX(-12, 10f);
    }

    public IEnumerator LoadCabinet()
    {
        yield return new WaitForSeconds(AudioController.GetSoundLength("hp-8"));
        OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.Cabinet, OBTAVEL_Prototype.SceneLoader.TransitionMethod.Default);
    }

    public void StartHearing()
    {
        Corridor.Instance.IncreaseMaxObstacles();
        Corridor.Instance.IsBuzy = true;
        IsHearing = true;
        AnimController.SetBool("Hearing", true);
	}

	public void EndHearing()
	{
        Corridor.Instance.IsBuzy = false;
        IsHearing = false;
        AnimController.SetBool("Hearing", false);

        // Both the 0.3 dip and the snap back to LineCoordinates[CurrentLine] 1.7 s later check win
        // and loss. The callback checks again because the game may end during the delay.
        if(!Corridor.Instance.isLoose && !Corridor.Instance.isWin)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y - 0.3f);
            DOVirtual.DelayedCall(1.7f, () =>
            {
                if(!Corridor.Instance.isLoose && !Corridor.Instance.isWin)
                    transform.position = new Vector2(transform.position.x, Corridor.Instance.LineCoordinates[CurrentLine]);
            });
        }
    }
}
