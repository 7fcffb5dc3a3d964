/*
 * Wipes every saved pref, including progress, and loads the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalSceneLoader : MonoBehaviour {
    
    public void FinalSceneLoadMenu()
    {
        PlayerPrefs.DeleteAll();

        SceneManager.LoadScene("Menu");
    }
}
