/*
 * Clears every saved pref, then sets only the final chapter flag to 1 before loading the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndGameCanvasAwesomeEnd : MonoBehaviour {

    public void FinalSceneLoadMenu()
    {
        PlayerPrefs.DeleteAll();

        PlayerPrefs.SetInt("final chapter", 1);

        SceneManager.LoadScene("Menu");
    }
}
