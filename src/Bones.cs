/*
 * Breakable bones that take four hits, are knocked away on each one and are destroyed on the last.
 */
using UnityEngine;

public class Bones : MonoBehaviour {
	public AudioClip sfx_break;
	private Rigidbody2D rigBod;
	private int health =4;
    private float knock_speed = 4f;

	void Start () {
		rigBod = GetComponent<Rigidbody2D>();
	}

	public void Hit ()
	{
		health--;
		// Horizontal speed is random in [-4, 4]; vertical speed equals knock_speed.
		rigBod.velocity = new Vector2(UnityEngine.Random.Range(-knock_speed, knock_speed), UnityEngine.Random.Range(knock_speed, knock_speed));
		SFXController.PlayClip (new AudioClip[] { sfx_break });
		if (health <= 0)
		{
			Destroy (this.gameObject);
		}
	}
}
