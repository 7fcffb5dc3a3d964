/*
 * On the player's first entry it saves the Boss flag, which InterceptForBossBattle reads when a
 * scene starts. It then spawns the boss prefab and removes this trigger.
 */
using UnityEngine;

public class InstantiateBoss : MonoBehaviour {

    public GameObject boss_prefab;

    private bool isArmed = true;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (isArmed && other.gameObject.tag == "Player")
        {
            isArmed = false;

            PlayerPrefs.SetInt("Boss", 1);
            Instantiate(boss_prefab);
            Destroy(gameObject);
        }
    }
}
