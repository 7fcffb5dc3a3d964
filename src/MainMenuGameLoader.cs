/*
 * Main menu loader. It reads the saved progress scene, relabels the start button Continue when
 * that scene is not Main, and loads it on click. ResetGameProgress saves Main again, restores the
 * original label and plays a sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuGameLoader : MonoBehaviour
{

    string next_scene;
    string new_game_text;

    public Text button_text;
    public Text text_shadow;
    public AudioClip sfx_progress_reset;

    void Awake()
    {
        next_scene = PlayerPrefs.GetString("progress", "Main");
        // Stores the label as set in the scene before any change, so a reset can restore it.
        new_game_text = button_text.text;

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
        PlayerPrefs.SetString("progress", "Main");
        next_scene = "Main";
        button_text.text = new_game_text;
        text_shadow.text = new_game_text;
    }

}
