/*
 * Acts as a child sensor that reassigns the parent Obstacle's line and sorting layer as it crosses
 * the line_1 and line_2 marker colliders.
 */
using UnityEngine;

public class UnderCheck : MonoBehaviour {

	private Obstacle parentBehaviour;

	void Awake()
	{
		// Ignoring the parent's own collider keeps the sensor from registering its owner.
		Physics2D.IgnoreCollision(GetComponent<BoxCollider2D>(), transform.parent.GetComponent<BoxCollider2D>());
		parentBehaviour = transform.GetComponentInParent<Obstacle>();

	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.name == "line_2" && coll.transform.position.y < transform.position.y)
		{
			parentBehaviour.SetLineLayer(2);
			parentBehaviour.SetCurrentLineNumber(2);
		}
		else if (coll.name == "line_2" && coll.transform.position.y > transform.position.y)
		{
			parentBehaviour.SetLineLayer(3);
			parentBehaviour.SetCurrentLineNumber(3);
		}
		else if (coll.name == "line_1" && coll.transform.position.y < transform.position.y)
		{
			parentBehaviour.SetLineLayer(1);
			parentBehaviour.SetCurrentLineNumber(1);
		}
		else if (coll.name == "line_1" && coll.transform.position.y > transform.position.y)
		{
			parentBehaviour.SetLineLayer(2);
			parentBehaviour.SetCurrentLineNumber(2);
		}
	}

}
