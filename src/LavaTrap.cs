/*
 * Periodic hazard: every delay seconds the trigger collider and the particle systems switch on,
 * and shut_off_after seconds later they switch off. While it is on, any player or enemy that
 * enters takes 100 damage and the spike sound plays.
 */
using UnityEngine;

public class LavaTrap : MonoBehaviour
{
    private Collider2D col;
    public ParticleSystem[] sys;
    public AudioClip sfx_spikes;
    public float delay = 6f;
    public float shut_off_after = 2f;

    void Awake()
    {
        col = GetComponent<Collider2D>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            other.gameObject.SendMessage("ApplyDamage", 100);
            SFXController.PlayClip(sfx_spikes);
        } else
        if (other.tag == "Enemy")
        {
            other.gameObject.SendMessage("ApplyDamage", 100);
            SFXController.PlayClip(sfx_spikes);
        }
    }

    void Start()
    {
        // The first EnableTrap is invoked rather than called directly, so the disable below runs
        // first and does not cancel it.
        InvokeRepeating("EnableTrap", 0f, delay);
        col.enabled = false;
        foreach (ParticleSystem s in sys)
        {
            s.Stop();
        }
    }

    public void EnableTrap()
    {
        col.enabled = true;
        foreach (ParticleSystem s in sys)
        {
            s.Play();
        }

        // With the defaults the trap is on for 2 seconds out of every 6.
        Invoke("StopTrap", shut_off_after);
    }

    public void StopTrap()
    {
        col.enabled = false;
        foreach (ParticleSystem s in sys)
        {
            s.Stop();
        }
    }
}
