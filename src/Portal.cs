/*
 * Teleports the player to teleportLocation with a sound on trigger entry; other objects are not
 * affected.
 */
using UnityEngine;

public class Portal : MonoBehaviour {

    public Transform teleportLocation;
    public AudioClip sfx_teleport;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            SFXController.PlayClip(sfx_teleport);
            other.gameObject.transform.position = teleportLocation.position;
        }
    }
}
