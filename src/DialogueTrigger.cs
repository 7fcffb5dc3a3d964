/*
 * One-shot trigger: on the player's first entry it waits delay seconds, spawns the dialogue prefab
 * and cuts the Music-tagged source to 30 percent of its volume.
 */
using UnityEngine;

public class DialogueTrigger : MonoBehaviour {

    public GameObject dialogue_prefab;
    public float delay;

    private bool isArmed = true;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (isArmed && other.gameObject.tag == "Player")
        {
            // Disarmed before the Invoke, so re-entering during the delay schedules no second
            // dialogue.
            isArmed = false;
            Invoke ("PlayDialogue", delay);
        }
    }

    void PlayDialogue()
    {
        Instantiate (dialogue_prefab);
        AudioSource bgsrc = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
        bgsrc.volume *= 0.3f;
    }
}
