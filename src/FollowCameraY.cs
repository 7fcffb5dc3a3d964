/*
 * Keeps this object at its starting x, with z at zero, while following the player's y every frame.
 */
using UnityEngine;

public class FollowCameraY : MonoBehaviour {

    private Transform player_transform;
    private float x_pos;

	void Start()
    {
        // A Player-tagged object must exist when Start runs.
        player_transform = GameObject.FindGameObjectWithTag("Player").transform;
        x_pos = transform.position.x;
    }
	
	void Update ()
    {
        transform.position = new Vector3(x_pos, player_transform.position.y, 0f);
	}
}
