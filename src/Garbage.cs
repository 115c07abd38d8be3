/*
 * An empty MonoBehaviour, usable only as a component attached to a GameObject.
 */
using UnityEngine;

public class Garbage : MonoBehaviour
{
}
