/*
 * Trigger that, when an object tagged senseTag enters, sends SawPlayer with that object's
 * transform to this object's parent.
 */
using UnityEngine;

public class PlayerSensor : MonoBehaviour {

    public string senseTag = "Player";

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == senseTag)
        {
            // The message goes to the parent, so the sensor must sit under a parent that handles
            // SawPlayer.
            transform.parent.gameObject.SendMessage("SawPlayer", other.gameObject.transform);
        }
    }
}
