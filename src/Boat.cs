/*
 * Boat the player can shove along the ground by pressing against it below deck level. Float
 * switches it to a light, in-water state.
 */
using UnityEngine;

public class Boat : MonoBehaviour {

	public Transform deckLevel;
	private Rigidbody2D rigbod;
	public bool isInWater;
    public float bouyancy = 10f;
    private bool isOnGround;

    void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player" && isOnGround)
        {
            // Only contact below the deck transform counts: the boat takes the player's horizontal
            // speed plus 0.061 and a slight upward force.
            if (coll.transform.position.y < deckLevel.transform.position.y)
            {
                rigbod.velocity = new Vector2(coll.rigidbody.velocity.x + 0.061f, rigbod.velocity.y);
                rigbod.AddForce(Vector2.up * 0.03f);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            // Ground contact gates pushing, so an airborne boat is not shoved.
            isOnGround = true;
        }
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            isOnGround = false;
        }
    }

	public void Float(){
        // Mass drops to 1 and the boat is marked as in water.
        rigbod.mass = 1f;
		isInWater = true;
        Debug.Log ("Float is called. I thought it wasn't");
	}

    void Awake()
    {
        rigbod = GetComponent<Rigidbody2D>();
    }
}
