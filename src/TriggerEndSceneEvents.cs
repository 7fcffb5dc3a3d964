/*
 * On start, saves the chosen value under the given PlayerPrefs key, then loads the named scene
 * five seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TriggerEndSceneEvents : MonoBehaviour
{

	public string essence_pick = string.Empty;
	public string pref_key_name = string.Empty;
	public string next_scene_name = string.Empty;

	// Use this for initialization
	void Start()
	{
		PlayerPrefs.SetString(pref_key_name, essence_pick);
		// Invoke finds the method by its name string, so renaming DoSceneLoadAction stops the
		// load.
		Invoke("DoSceneLoadAction", 5f);
	}

	void DoSceneLoadAction()
	{
		SceneManager.LoadScene(next_scene_name);
	}
}
