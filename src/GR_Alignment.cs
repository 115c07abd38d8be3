/*
 * Moves an object onto an edge or the centre of the main orthographic camera's view, axis by axis.
 * With a SpriteRenderer and WithSprite set, the sprite's half-size insets the result so the whole
 * sprite stays inside the view. The offsets are added last.
 */
using UnityEngine;

public class GR_Alignment : MonoBehaviour {

	public enum hAlignment {none, left, center, right};
	public enum vAlignment {none, top, center, bottom};

	public hAlignment hAlign = hAlignment.none;
	public vAlignment vAlign = vAlignment.none;

	public float xOffset = 0.0f; 
	public float yOffset = 0.0f; 

	public bool WithSprite = true;

	/// <summary>
	/// Recorded at Awake and by ResetStartPos; the alignment never reads it.
	/// </summary>
	public Vector3 StartPosition;

  void Awake() {

    StartPosition = this.transform.position;

  }

	public void ResetStartPos() {

		StartPosition = this.transform.position;

	}

	// Use this for initialization
	void Start () {

	}

	bool rendererIncluded = false;
	Vector2 camPosition;
	SpriteRenderer renderer;

	/// <summary>
	/// Extents are half the world-space bounds, which is the distance from the centre to an edge.
	/// </summary>
	void GetRenderBounds() {
		
		rendererX = renderer.bounds.extents.x;
		rendererY = renderer.bounds.extents.y;
	}

	float rendererX;
	float rendererY;

	/// <summary>
	/// Starts from the current position, so an axis set to none keeps its coordinate.
	/// </summary>
	public Vector3 GetAlignedPosition () {

		renderer = GetComponent<SpriteRenderer>();
		if (renderer && WithSprite)
			rendererIncluded = true;
		else
			rendererIncluded = false;

		camPosition = Camera.main.transform.position;

		Vector3 alignedVec = transform.position;

		if (rendererIncluded)
		{ 
			GetRenderBounds();
			switch(hAlign)
			{

			case hAlignment.left:
				// The view's half-width is orthographicSize times aspect: with size 5, aspect 1.6
				// and the camera at x 0, the left edge is at -8. A sprite extent of 0.5 gives x =
				// -7.5, so the sprite's left side touches the edge.
				alignedVec.x = camPosition.x - Camera.main.orthographicSize*Camera.main.aspect + rendererX;
				break;
			
				case hAlignment.center:
				alignedVec.x = camPosition.x;
				break;

				case hAlignment.right:
				alignedVec.x = (Camera.main.orthographicSize * Camera.main.aspect) + camPosition.x - rendererX;
				break;
		
			}
			
			switch(vAlign)
			{
				case vAlignment.top:
				// For example, size 5 with the camera at y 0 and an extent of 0.5 gives y = 4.5.
				alignedVec.y = Camera.main.orthographicSize + camPosition.y - rendererY;
				break;
				
				case vAlignment.center:
				alignedVec.y = camPosition.y;
				break;
				
				case vAlignment.bottom:
				alignedVec.y = camPosition.y - Camera.main.orthographicSize + rendererY;
				break;
				
			}

		}
		else
		{
			// Without the inset the object's pivot sits on the edge itself.
			switch(hAlign)
			{
				
				case hAlignment.left:
					alignedVec.x = camPosition.x - Camera.main.orthographicSize*Camera.main.aspect;
					break;
				
				case hAlignment.center:
					alignedVec.x = camPosition.x;
					break;
				
				case hAlignment.right:
					alignedVec.x = (Camera.main.orthographicSize * Camera.main.aspect) + camPosition.x;
					break;
				
			}
			
			switch(vAlign)
			{
				case vAlignment.top:
					alignedVec.y = Camera.main.orthographicSize + camPosition.y;
					break;
				
				case vAlignment.center:
					alignedVec.y = camPosition.y;
					break;
				
				case vAlignment.bottom:
					alignedVec.y = camPosition.y - Camera.main.orthographicSize;
					break;
				
			}
		}

		// Offsets apply on every axis, including one set to none; z is unchanged.
		alignedVec += new Vector3(xOffset, yOffset);

		return alignedVec;
	
	}
	
	public void SetAlignment () {

      transform.position = GetAlignedPosition();
	
	}

	/// <summary>
	/// Only stores the offsets; SetAlignment must run again to move the object.
	/// </summary>
	public void SetOffsets(float x, float y)
	{
	  xOffset = x;
	  yOffset = y;
	}
	
}
