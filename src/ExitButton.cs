/*
 * Quits the application when the button calls ExitButtonClicked.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour {

	public void ExitButtonClicked()
    {
        Application.Quit();
    }
}
