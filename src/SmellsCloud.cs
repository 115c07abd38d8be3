/*
 * A smell cloud that shows up at random times and is cleared by holding a collider named "head"
 * inside its trigger. Init registers Disease.Smell and starts a loop that waits 10–50 s, appears
 * at one of the first three StartPositions for 5–15 s, hides, and repeats. Begin halts the loop
 * and keeps the cloud shown, while Stop hides it. Update lowers emission during contact and, once
 * it drops below 30, removes the disease and deactivates the cloud.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Firebase.Database;
using Firebase.Unity.Editor;
using LitJson;

public class SmellsCloud : MonoBehaviour
{
    private ParticleSystem particles;
    private bool isUnderTreating = false;

    private CircleCollider2D treatArea;

    public Vector3[] StartPositions;

    float emissionRate = 50f;

    void Awake()
    {
        // The integer Range excludes the maximum, so the index is 0 to 2 and StartPositions needs
        // at least three entries.
        transform.localPosition = StartPositions[Random.Range(0, 3)];
        treatArea = GetComponent<CircleCollider2D>();
        particles = GetComponent<ParticleSystem>();
    }

    public void Init()
    {
      StartCoroutine(PingPongStart());
      SpawnManager.Instance.AddDeseaseInList(Disease.Smell);
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.name == "head")
        {
            if (!isUnderTreating)
            {
                isUnderTreating = true;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == "head")
        {
            if (isUnderTreating)
            {
                isUnderTreating = false;
            }
        }
    }

    public void Begin()
    {
      // Halting the timed loop keeps the cloud visible until Stop is called.
      StopAllCoroutines();
      treatArea.enabled = true;
      particles.Play();
    }

    public void Stop()
    {
      treatArea.enabled = false;
      particles.Stop();
    }


    IEnumerator PingPongStart()
    {
        yield return new WaitForSeconds(Random.Range(10f, 50f));

        transform.localPosition = StartPositions[Random.Range(0, 3)];

        treatArea.enabled = true;
        particles.Play();

        yield return new WaitForSeconds(Random.Range(5f, 15f));

        treatArea.enabled = false;
        particles.Stop();

        // Each cycle starts a fresh coroutine, and the current one ends after this line.
        StartCoroutine(PingPongStart());
    }

    void Update()
    {
        if (isUnderTreating)
        {
            // Emission starts at 50 and drops 6.5 per second, so clearing takes about (50-30)/6.5
            // ≈ 3.1 s of continuous contact. emissionRate is never restored, so the progress carries
            // over between contacts.
            emissionRate -= Time.deltaTime * 6.5f;
            particles.SetEmissionRate(emissionRate);

            if (particles.emission.rate.constantMax < 30f)
            {
                isUnderTreating = false;
                SpawnManager.Instance.RemoveDeseaseInList(Disease.Smell);

                // Deactivating the GameObject also stops its running coroutines, so the loop ends.
                gameObject.SetActive(false);
            }
        }
    }
}
