/*
 * Scrolls a background segment left at a speed the caller supplies. Every 0.3 s it syncs
 * Corridor's list of available spawning points with which of its own points lie inside the spawn
 * window.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollingElement : MonoBehaviour {

    public List<Transform> SpawningPoints;
    private Corridor corridorController;

    private Rigidbody2D cashedRigidbody;
    private Vector2 startPosition, tempVector;

    private float spawningBorder;

    void Awake()
    {
        
        // Half the visible width in world units is orthographicSize times the aspect ratio. At
        // size 5 and 1920×1080 that gives about 8.89.
        spawningBorder = Camera.main.orthographicSize * Screen.width / Screen.height;
        cashedRigidbody = GetComponent<Rigidbody2D>();
        startPosition = transform.position;
    }

    // Use this for initialization
    void Start () {
        corridorController = Corridor.Instance;
        InvokeRepeating("CheckingAvailablePoints", 0f, 0.3f);
    }

    private void CheckingAvailablePoints()
    {
        foreach (var item in SpawningPoints)
        {
            // The window runs from x 4 to twice that half-width, about 17.78 in the example. The
            // Contains checks keep the list free of duplicates.
            if (item.position.x < 2 * spawningBorder && item.position.x > 4)
            {
                if (!corridorController.GetAvailableSpawningPoints().Contains(item))
                    corridorController.AddSpawningPoint(item);
            }
            else
            {
                if (corridorController.GetAvailableSpawningPoints().Contains(item))
                    corridorController.RemoveSpawningPoint(item);
            }
        }
    }

    public void Reset()
    {
        transform.position = startPosition;
    }

    public void Moving(float speed)
    {
        tempVector.Set(transform.position.x - speed * Time.deltaTime, transform.position.y);
        cashedRigidbody.MovePosition(tempVector);
    }

    public Rigidbody2D GetCashedRigidbody()
    {
        return cashedRigidbody;
    }
}
