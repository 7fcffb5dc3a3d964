/*
 * At scene start, if the Boss flag is saved as 1, it plays the teleport sound and moves the player
 * to teleport_loc.
 */
using UnityEngine;

public class InterceptForBossBattle : MonoBehaviour {

    public Transform teleport_loc;
    public AudioClip sfx_teleport;

    void Start ()
    {
        if (PlayerPrefs.GetInt("Boss", 0) == 1)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            SFXController.PlayClip(sfx_teleport);
            player.transform.position = teleport_loc.position;
        }
    }
}
