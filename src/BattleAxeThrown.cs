/*
 * Thrown axe that damages enemies it hits and goes back to the player if they have room for it.
 * After EnableGroundThud it plays a thud once on its next Ground contact.
 */
using UnityEngine;

public class BattleAxeThrown : MonoBehaviour {

	private bool groundThudArmed;
	public AudioClip sfx_pickup, sfx_thud;
    private int damage;
    private bool isArmed = true;

    void Awake()
    {
		// Damage is copied from the player's static axe damage when the axe spawns. It is doubled
		// when the stored flag equals 1, so 10 becomes 20.
		damage = Platformer2DUserControl.axe_damage;
		if (PlayerPrefs.GetInt ("patreon", -1) == 1) {
			damage = damage * 2;
		}
    }
	
	public void EnableGroundThud () {
		groundThudArmed=true;
	}

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (isArmed && coll.gameObject.tag == "Enemy")
        {
            coll.gameObject.SendMessage("ApplyDamage", damage);
        } 
        else if (isArmed && coll.gameObject.tag == "Player")
        {
            int currentAxes = coll.gameObject.GetComponent<Platformer2DUserControl>().current_axes;
            // The player picks it up only while holding fewer than two axes; otherwise the axe
            // stays in the scene.
            if (currentAxes < 2)
            {
                coll.gameObject.SendMessage("PickUpAxe");
                isArmed = false;
                SFXController.PlayClip(new AudioClip[] { sfx_pickup });
                Destroy(this.gameObject);
            }
        } 
		else if (groundThudArmed && coll.gameObject.tag == "Ground"){
			SFXController.PlayClip(new AudioClip[]{sfx_thud});
			groundThudArmed=false;
		}
	}
}
