/*
 * Loads the "Lift" scene after the presses Up, Down, Up, Down in that order; any press out of
 * sequence resets the counter to zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cheat : MonoBehaviour {

	private int counter;

	public void BtnUp()
	{
		// Counter values 0 and 2 expect Up; BtnDown advances 1 to 2 and loads the scene at 3.
		if (counter == 0)
			counter++;
			else if (counter == 2)
				counter++;
			else counter = 0;
	}

	public void BtnDown()
	{
		if (counter == 1)
		{
			counter++;
		}
		else if (counter == 3)
		{
			SceneManager.LoadScene("Lift");
		}
			else counter = 0;
	}
}
