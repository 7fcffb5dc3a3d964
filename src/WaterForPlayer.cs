/*
 * Sends Swim true to a Player-tagged collider entering this trigger, and Swim false when it
 * leaves.
 */
using UnityEngine;

public class WaterForPlayer : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other) 
	{
		if (other.tag == "Player")
		{
			other.SendMessage ("Swim", true);
		}
	}
	void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			other.SendMessage ("Swim", false);
		}
	}
}
