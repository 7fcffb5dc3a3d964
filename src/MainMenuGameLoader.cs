using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuGameLoader : MonoBehaviour
{

    string next_scene;

    public Text button_text;
    public Text text_shadow;
    public AudioClip sfx_progress_reset;

    void Awake()
    {
        // Saved progress holds a scene name; defaults to "Main" for a new game.
        next_scene = PlayerPrefs.GetString("progress", "Main");

        // Any saved scene other than "Main" relabels the button as a continue.
        if (next_scene != "Main")
        {
            button_text.text = "Continue";
            text_shadow.text = "Continue";
        }
    }

    public void LoadTheMainScene()
    {
        SceneManager.LoadScene(next_scene);
    }

    public void LoadFinalChapter()
    {
        SceneManager.LoadScene("Final Chapter");
    }

    public void ResetGameProgress()
    {
        SFXController.PlayClip(sfx_progress_reset);
        // Resetting affects only the next load; next_scene keeps its value until Awake runs again.
        PlayerPrefs.SetString("progress", "Main");
    }

}
