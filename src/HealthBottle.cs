/*
 * Pickup that sends GiveHealth with health_amount to the player and then removes itself.
 */
using UnityEngine;

public class HealthBottle : MonoBehaviour {

    public int health_amount = 25;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            other.SendMessage("GiveHealth", health_amount);
            Destroy(gameObject);
        }
    }
}
