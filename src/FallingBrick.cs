/*
 * Half a second after the player touches this brick, it drops all rigidbody constraints so physics
 * can make it fall, and it removes itself four seconds later.
 */
using UnityEngine;

public class FallingBrick : MonoBehaviour {

    private Rigidbody2D rigbod;
    public AudioClip sfx_fall;

    void Awake()
    {
        rigbod = GetComponent<Rigidbody2D>();
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            // Each player contact schedules its own Fall call.
            Invoke("Fall", 0.5f);
        }
    }

    void Fall()
    {
        if (sfx_fall != null)
        {
            SFXController.PlayClip(sfx_fall);
        }
        rigbod.constraints = RigidbodyConstraints2D.None;
        Destroy(gameObject, 4f);
    }
}
