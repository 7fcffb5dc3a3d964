/*
 * Trigger zone for squids: an Enemy-tagged collider that has a Squid component gets
 * StopFlyingYouBastardSquid(true) when it enters and false when it leaves. Other Enemy objects are
 * ignored.
 */
using UnityEngine;

public class AntiSquidFlyingField : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Enemy") {
			Squid squidscript = other.GetComponent<Squid>();
			if (squidscript != null) {
				squidscript.StopFlyingYouBastardSquid(true);
			}
		}
	}

	void OnTriggerExit2D (Collider2D other){
		if (other.tag == "Enemy") {
			Squid squidscript = other.GetComponent<Squid>();
			if (squidscript != null) {
				squidscript.StopFlyingYouBastardSquid(false);
			}
		}
	}
}
