/*
 * Intro overlay that turns off player controls and pausing at Start. BeginButton turns both back
 * on, plays a click and destroys the overlay.
 */
using UnityEngine;

public class IntroTextScreen : MonoBehaviour {

    private PlayerControlHelper cache;
    public AudioClip click_sfx;

    void Start () {
        // A PlayerControlHelper must exist in the scene.
        cache = FindObjectOfType<PlayerControlHelper>();
        cache.TogglePlayerControls(false);
        PauseCanvas.isAllowed = false;
    }
	
	public void BeginButton()
    {
        cache.TogglePlayerControls(true);
        SFXController.PlayClip(click_sfx);
        PauseCanvas.isAllowed = true;
        Destroy(gameObject);
    }
}
