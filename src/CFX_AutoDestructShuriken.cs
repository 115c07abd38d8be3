/*
 * Once enabled, checks the attached particle system every half second and, when neither it nor its
 * children have live particles left, either deactivates or destroys the object.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive ()
    {
        while(true) {
            yield return new WaitForSeconds(0.5f);
            if(!GetComponent<ParticleSystem>().IsAlive(true))
            {
                // A deactivated object can be reused, because enabling it again restarts this
                // check through OnEnable.
                if(OnlyDeactivate) {
                        gameObject.SetActive(false);
                } else {
                    Destroy(gameObject);
                }
                break;
            }
        }
    }
}
