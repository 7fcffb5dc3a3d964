/*
 * Fist hitbox that sends the player's fist damage to enemies it hits and plays a thud when it hits
 * the ground.
 */
using UnityEngine;

public class FistWeapon : MonoBehaviour {

    public AudioClip sfx_thud;
    public int fist_dmg;

    // Use this for initialization
    void Start () {
        // Copied once at Start from a static, so later changes to fist_damage are not picked up.
        fist_dmg = Platformer2DUserControl.fist_damage;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Enemy")
        {
            coll.gameObject.SendMessage("ApplyDamage", fist_dmg);

        } else
        if (coll.gameObject.tag == "Ground")
        {
            SFXController.PlayClip(sfx_thud);
        }
    }
}
