/*
 * Out-of-bounds trigger. The player gets FallDeath and loses control. Enemies, rocks and weapons
 * that enter are destroyed. Any other tag is ignored.
 */
using UnityEngine;

public class KillZone : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
           other.SendMessage("FallDeath");
           FindObjectOfType<PlayerControlHelper>().TogglePlayerControls(false);

        } else
        if (other.gameObject.tag == "Enemy")
        {
            // Destroys the entering object itself, not its parent.
            Destroy(other.gameObject);
        } else
        if (other.gameObject.tag == "Rock")
        {
            Destroy(other.gameObject);
        } else
        if (other.gameObject.tag == "Weapon")
        {
            Destroy(other.gameObject);
        }
    }

}
