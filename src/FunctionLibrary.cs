/*
 * Coroutines that wait the given seconds of scaled game time and then call a parameterless
 * delegate or one that takes an int. They only run when passed to StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public static class FunctionLibrary {

  public delegate void myDelegate();

  public static IEnumerator CallWithDelay(myDelegate del, float delay)
	{
		yield return new WaitForSeconds (delay);

		del ();
	}

  public delegate void myDelegateString(int num);

  public static IEnumerator CallWithDelay(myDelegateString del, int num, float delay)
  {
    yield return new WaitForSeconds (delay);
    
    del (num);
  }
	
}
