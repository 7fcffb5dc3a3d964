/*
 * Plays the child dust particles, and the sound if one is set, whenever anything enters the
 * trigger; there is no tag filter.
 */
using UnityEngine;

public class GroundDust : MonoBehaviour {

    public AudioClip sfx;
    private ParticleSystem dust_sys;

    private void Awake()
    {
        dust_sys = GetComponentInChildren<ParticleSystem>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        dust_sys.Play();
        if (sfx != null)
        {
            SFXController.PlayClip(sfx);
        }
    }
}
