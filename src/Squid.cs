using UnityEngine;

/// <summary>
/// A flying enemy, hurt, chasing and killed like any Enemy; inside an anti-squid field gravity holds
/// it again.
/// </summary>
public class Squid : Enemy {

	void Start () {
		StopFlyingYouBastardSquid(false);
	}

	public void StopFlyingYouBastardSquid(bool isStopped){
		GetComponent<Rigidbody2D>().gravityScale = isStopped ? 1f : 0f;
	}
}
