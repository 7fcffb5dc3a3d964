using UnityEngine;

//Will disable all objects set as gamepausehelpers if they go past a timeScale of 0
public class GamePauseHelper : MonoBehaviour {

	void Update ()
    {
        // Deactivates this object for good once the game is paused; nothing here turns it back on.
        if (Time.timeScale == 0f)
        {
            gameObject.SetActive(false);
        }
	}
}
