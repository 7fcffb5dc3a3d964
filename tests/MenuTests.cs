/*
 * Drives the Menu scene with PlayerPrefs and button clicks. Saved progress changes the play label
 * and the scene Play loads. Reset, Exit, Delete Prefs and Final Chapter each act on prefs, the
 * application or the active scene. The entry-code field and the enchantment component are checked
 * with the unlock pref unset.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class MenuTests : EngineTest
{
    [Fact]
    public void SavedProgressRelabelsPlayAndLoadsIt()
    {
        // A saved progress string relabels both play texts to Continue and selects Play. It also
        // hides Final Chapter and makes Play load the scene named by that string.
        PlayerPrefs.SetString("progress", "Chapter 2");
        Open("Menu");
        Assert.Equal("Continue", GameObject.Find("PlayText").GetComponent<Text>().text);
        Assert.Equal("Continue", GameObject.Find("PlayShadow").GetComponent<Text>().text);
        Assert.Equal("Play", Button.selected.gameObject.name);
        Assert.Null(GameObject.Find("Final Chapter"));
        Click("Play");
        Assert.Equal("Chapter 2", SceneManager.GetActiveScene().name);
        Open("Menu");
        // Reset stores Main as progress, as the next test checks, so the labels return to Play and
        // Play loads Main.
        Click("Reset");
        Assert.Equal("Play", GameObject.Find("PlayText").GetComponent<Text>().text);
        Assert.Equal("Play", GameObject.Find("PlayShadow").GetComponent<Text>().text);
        Click("Play");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ResetExitDeletePrefsFinalChapterAndANewGame()
    {
        // With final chapter set but no progress saved, the label stays Play. Final Chapter can
        // still be clicked after Delete Prefs has removed progress and zeroed that key.
        PlayerPrefs.SetInt("final chapter", 1);
        Open("Menu");
        Assert.Equal("Play", GameObject.Find("PlayText").GetComponent<Text>().text);
        Click("Reset");
        Assert.Equal(1, Count("sound progress reset"));
        Assert.Equal("Main", PlayerPrefs.GetString("progress"));
        bool quit = false;
        Application.quitting += () => quit = true;
        Click("Exit");
        Assert.True(quit);
        Click("Delete Prefs");
        Assert.Equal("none", PlayerPrefs.GetString("progress", "none"));
        Assert.Equal(0, PlayerPrefs.GetInt("final chapter"));
        Click("Final Chapter");
        Assert.Equal("Final Chapter", SceneManager.GetActiveScene().name);
        Open("Menu");
        Click("Play");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AnyOtherCodeKeepsTheSupporterLockAndTheEnchantmentGoes()
    {
        Open("Menu");
        PatreonEntryCode entry = Find<PatreonEntryCode>();
        Assert.False(entry.secret_label.gameObject.activeSelf);
        Find<InputField>().text = "open sesame";
        Engine.Frame();
        // The default of -1 tells a missing key apart from a stored 0. The test expects 0, so a
        // wrong code still writes the key.
        Assert.Equal(0, PlayerPrefs.GetInt("patreon", -1));
        Assert.False(entry.secret_label.gameObject.activeSelf);
        GameObject enchantment = null;
        Build(() =>
        {
            enchantment = Obj("Enchantment");
            enchantment.AddComponent<ParticleSystem>();
            enchantment.AddComponent<PatreonEnchantment>();
        });
        // A destroyed Unity object converts to false. The enchantment is therefore expected to
        // remove its own object while the unlock value is unset.
        Assert.False(enchantment);
    }
}
