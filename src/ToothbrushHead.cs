/*
 * Decides when the toothbrush is scrubbing and plays bubbles and the looping brush sound. Update
 * follows the held mouse button: movement beyond a small threshold sets isMoving, and holding
 * still for 0.4 seconds stops the effects. The trigger callbacks start the effects only while
 * moving over a layer-12 collider and stop them on leaving it.
 */
using UnityEngine;
using DG.Tweening;

public class ToothbrushHead : MonoBehaviour 
{
	public ParticleSystem ToothbrushBubbles;
	public Toothbtrush MainBehaviour;
	private bool areBubblesPlaying;
	private bool isMoving;
	private float stillTime;
	private float dragDistance;
	private Vector2 firstTouchPosition;
	private Vector2 lastTouchPosition;

	private void Start()
	{
		// For example, a 1080 pixel tall screen gives a 27 pixel threshold on either axis.
		dragDistance = Screen.height * 0.025f; //dragDistance is 2.5% height of the screen
	}

	void Update () 
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			firstTouchPosition = Input.mousePosition;
			lastTouchPosition = Input.mousePosition;
		}

		if (Input.GetMouseButton(0)) 
		{
			lastTouchPosition = Input.mousePosition;
			// The anchor moves to the current position after each step past the threshold, so
			// continuous scrubbing keeps isMoving true and keeps resetting the still timer.
			if (Mathf.Abs(lastTouchPosition.x - firstTouchPosition.x) > dragDistance || Mathf.Abs(lastTouchPosition.y - firstTouchPosition.y) > dragDistance) 
			{
				isMoving = true;
				stillTime = 0;
				firstTouchPosition = Input.mousePosition;
			}
			else
			{
				stillTime += Time.deltaTime;
				// The stop applies only if bubbles are playing. isMoving is cleared here or on
				// release, never by a single slow frame.
				if (stillTime > 0.4f && areBubblesPlaying)
				{
					isMoving = false;
					areBubblesPlaying = false;
					ToothbrushBubbles.Stop();
					if(AudioController.IsSoundPlaying("toothbrush"))
					{
						AudioController.StopSound("toothbrush");
					}
				}
			}
		}

		if (Input.GetMouseButtonUp(0)) 
		{
			isMoving = false;
			firstTouchPosition = Vector2.zero;
			lastTouchPosition = Vector2.zero;
		}
	}

    private void OnTriggerStay2D(Collider2D other)
	{
	    // Bubbles start only while the brush is being moved over a layer-12 collider and the
	    // instrument is neither disabled nor at its start state; areBubblesPlaying keeps this from
	    // restarting every physics step.
	    if (other.gameObject.layer == 12 && MainBehaviour.StateController.State != InstrumentsStates.Disabled &&
		    MainBehaviour.StateController.State != InstrumentsStates.AtStart && isMoving && !areBubblesPlaying)
		{
		    if(!AudioController.IsSoundPlaying("toothbrush"))
		    {
		        AudioController.PlaySoundLoop("toothbrush");
		    }
			areBubblesPlaying = true;
			ToothbrushBubbles.Play();
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		// Leaving the layer-12 collider stops the bubbles and sound whether or not the brush is
		// still moving.
		if (other.gameObject.layer == 12 && areBubblesPlaying)
		{
			areBubblesPlaying = false;
			ToothbrushBubbles.Stop();
			if(AudioController.IsSoundPlaying("toothbrush"))
			{
				AudioController.StopSound("toothbrush");
			}
		}
    }
}
