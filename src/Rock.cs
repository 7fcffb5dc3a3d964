/*
 * A rock that deals 30 damage to an enemy it hits, but only while it is falling or moving fast
 * sideways.
 */
using UnityEngine;

public class Rock : MonoBehaviour {

    private Rigidbody2D rigbod;

    private void Awake()
    {
        rigbod = GetComponent<Rigidbody2D>();
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Enemy")
        {
            // Uses this rock's velocity at contact: it must be falling faster than 0.1 or moving
            // sideways faster than 1.2, so a resting or slowly pushed rock does no damage.
            if (rigbod.velocity.y < -0.1f || Mathf.Abs(rigbod.velocity.x) > 1.2f)
            {
                coll.gameObject.SendMessage("ApplyDamage", 30);
            }
        }
    }
}
