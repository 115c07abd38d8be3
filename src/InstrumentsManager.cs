/*
 * Both Start and Update are empty, so this component adds no behaviour.
 */
using UnityEngine;

public class InstrumentsManager : MonoBehaviour
{
    void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}
}
