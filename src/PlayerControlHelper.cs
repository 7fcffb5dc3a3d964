/*
 * Turns the player input script on or off. Each call zeroes horizontal velocity and the animator
 * Speed, and shows or hides the walking sound object if one was found.
 */
using UnityEngine;

public class PlayerControlHelper : MonoBehaviour {

    Platformer2DUserControl controls;

    GameObject walking_sounds;

    private void Awake()
    {
        controls = FindObjectOfType<Platformer2DUserControl>();
        // Looked up by name in Awake; this is null if no active WalkingSpeaker exists then, which
        // the toggle checks.
        walking_sounds = GameObject.Find("WalkingSpeaker");
    }

    public void TogglePlayerControls(bool b)
    {
        controls.enabled = b;

        //Make sure horizontal velocity is stopped when called
        Rigidbody2D r = GetComponent<Rigidbody2D>();
        r.velocity = new Vector2(0, r.velocity.y);

        GetComponentInChildren<Animator>().SetFloat("Speed", 0);

        if (walking_sounds != null)
        {
            walking_sounds.SetActive(b);
        }
    }
}
