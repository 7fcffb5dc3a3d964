/*
 * When sensed, it sets the animator's Active flag and plays a sound, then clears the flag and
 * rearms after 12 seconds. Calls during that window do nothing.
 */
using UnityEngine;

public class MagicalMushroom : MonoBehaviour {

    public AudioClip mushroom_sfx;
    private bool isArmed = true;

    public void SawPlayer()
    {
        if (isArmed)
        {
            isArmed = false;
            GetComponent<Animator>().SetBool("Active", true);
            GetComponent<AudioSource>().PlayOneShot(mushroom_sfx);
            Invoke("DeactivateAnimation", 12f);
        }
    }

    void DeactivateAnimation()
    {
        isArmed = true;
        GetComponent<Animator>().SetBool("Active", false);
    }
}
