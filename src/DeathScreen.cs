/*
 * Death screen that plays an opening sound, reloads the current scene on Continue and goes to the
 * Menu scene on Quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeathScreen : MonoBehaviour
{

    public AudioClip opening_sfx;

    void Start()
    {
        SFXController.PlayClip(new AudioClip[] { opening_sfx });
    }

	private void DoSceneLoadAction(string nameOfSceneToLoad)
	{
		SceneManager.LoadScene(nameOfSceneToLoad);
	}

	public void ContinueButton()
	{
		DoSceneLoadAction(SceneManager.GetActiveScene().name);
	}

	public void QuitButton()
	{
		// Time scale goes back to normal before leaving for the menu.
		Time.timeScale = 1.0f;
		SceneManager.LoadScene("Menu");
	}
}
