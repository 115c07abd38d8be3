/*
 * Sets the named Animator bool to true on every enable.
 */
using UnityEngine;

public class AnimatorStart : MonoBehaviour
{
    public string AnimName;
    void OnEnable()
    {
        GetComponent<Animator>().SetBool(AnimName, true);
    }
}
