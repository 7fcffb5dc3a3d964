/*
 * Deals random damage to the player on either a collision or a trigger contact, sent through
 * SendMessage to ApplyDamage.
 */
using UnityEngine;

public class EnemyWeapon : MonoBehaviour {

    public int dmg_min;
    public int dmg_max;

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            // The int Random.Range excludes dmg_max, so damage runs from dmg_min to dmg_max minus
            // 1.
            coll.gameObject.SendMessage("ApplyDamage", Random.Range(dmg_min, dmg_max));
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            other.gameObject.SendMessage("ApplyDamage", Random.Range(dmg_min, dmg_max));
        }
    }
}
