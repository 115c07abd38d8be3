/*
 * Moves a clickable bacterium between randomly chosen waypoints from Points until a click destroys
 * it. Awake picks the first waypoint and a randomized speed. Begin starts movement and delays the
 * animator. The body then steers toward its current waypoint each physics step, and a click undoes
 * the registration made in Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DigitalRuby.LightningBolt;
using UnityEngine;
using UnityEngine.EventSystems;

public class Bacterium : MonoBehaviour, IPointerClickHandler {

    public Vector2 MinBorder;
    public Vector2 MaxBorder;
    public Vector2[] Points;
    public float Speed;

    private bool canMove;
    private Animator animator;
    private Vector2 currentTarget;

    private Rigidbody2D rigidBody;
    public float arrivedDist = 0.3f;

    void Awake () {
        animator = GetComponent<Animator>();

        rigidBody = GetComponent<Rigidbody2D>();
        currentTarget = GetNewPosition();
        // Widens the inspector speed into a random band from Speed to 1.3×Speed, so a Speed of 2
        // becomes a value from 2 to 2.6.
        Speed = Random.Range(Speed, 1.3f * Speed);
    }

    /// <summary>
    /// Registers the bacterium with SpawnManager's disease list; OnPointerClick removes that entry
    /// again.
    /// </summary>
    public void Init()
    {
        SpawnManager.Instance.AddDeseaseInList(Disease.Bacteries);
    }

    void FixedUpdate()
    {
        if (canMove)
        {
            MoveBetweenRandom();
        } 
    }

    /// <summary>
    /// On arrival within arrivedDist a new waypoint is drawn, which may be the same one. The step
    /// length is Speed×fixedDeltaTime along the normalized direction.
    /// </summary>
    public void MoveBetweenRandom()
    {
        if (Vector2.Distance(transform.position, currentTarget) < arrivedDist)
        {
            currentTarget = GetNewPosition();
        }

        Vector2 dir = (currentTarget - rigidBody.position).normalized;
        rigidBody.MovePosition(rigidBody.position + dir * (Speed * Time.fixedDeltaTime));
    }

    void OnCollisionEnter2D(Collision2D collision2D)
    {
        // Bumping another "Bakteria" redirects toward a fresh random waypoint.
        if (collision2D.gameObject.tag == "Bakteria")
        {
            currentTarget = GetNewPosition();
        }
    }

    public void Begin()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        // Movement starts at once, but the animator switches on after a random 0–0.5 s delay.
        StartCoroutine(StartMoving(Random.Range(0f, 0.5f)));
        canMove = true;
    }

    private IEnumerator StartMoving(float time)
    {
        yield return new WaitForSeconds(time);
        animator.enabled = true;
    }

    private Vector2 GetNewPosition()
    {
        // Points must hold at least one entry.
        return Points[Random.Range(0, Points.Length)];
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioController.PlaySound("BacteryKill");
        Dandruff.Instance.RemoveBact();
        // Fires the lightning effect at the cursor's world x/y, with z set to -50.
        LightningBoltScript.Instance.LightStart(new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, -50));

        SpawnManager.Instance.RemoveDeseaseInList(Disease.Bacteries);
        Destroy(gameObject);
    }

}
