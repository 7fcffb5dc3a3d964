/*
 * Loads the menu scene three seconds after this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LastSceneNodeThingy : MonoBehaviour {

    private bool listeningForKeyPress = false;

	// Use this for initialization
	void Start () {
        Invoke("DoSceneLoadAction", 3f);

    }

    void DoSceneLoadAction()
    {
        SceneManager.LoadScene("Menu");
    }
}
