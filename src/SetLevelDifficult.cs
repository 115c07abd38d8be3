/*
 * Turns an age argument from a button into a difficulty stored in LevelDifficultStateManager.
 */
using OBTAVEL_Prototype;
using UnityEngine;

public class SetLevelDifficult : MonoBehaviour
{

    public void SetLevelDifficultClick(int age)
    {
        // Only 2 and 5 are mapped; any other value leaves the current difficulty as it was.
        if (age == 2)
        {
            LevelDifficultStateManager.DifficultState = DifficultStates.two;
        }
        else if (age == 5)
        {
            LevelDifficultStateManager.DifficultState = DifficultStates.five;
        }
    }
}
