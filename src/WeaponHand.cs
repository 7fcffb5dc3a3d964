/*
 * Takes hit damage from a static value on Platformer2DUserControl when woken, then acts on each
 * collision by the other object's tag.
 */
using UnityEngine;

public class WeaponHand : MonoBehaviour
{

	private int damage = 10;

	public AudioClip sfx_thud;



	void Awake()
	{
		damage = Platformer2DUserControl.axe_damage;
		// Only a stored value of 1 doubles damage, so 10 becomes 20; a missing key reads as -1 and
		// leaves damage unchanged.
		if (PlayerPrefs.GetInt ("patreon", -1) == 1) {
			damage *= 2;
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		switch (coll.gameObject.tag)
		{
			case "Enemy":
				coll.gameObject.SendMessage("ApplyDamage", damage);
				break;
			case "Ground":
				SFXController.PlayClip(sfx_thud);
				break;
			case "Bones":
				coll.gameObject.SendMessage("Hit");
				break;
			case "Hittable":
				// The push is 4.7 times the root's x scale, so a root with negative x scale pushes
				// the body left.
				coll.rigidbody.AddForce(Vector3.right * 4.7f * this.transform.root.localScale.x, ForceMode2D.Impulse);
				coll.rigidbody.AddForce(Vector3.up, ForceMode2D.Impulse);
				break;
		}
	}
}
