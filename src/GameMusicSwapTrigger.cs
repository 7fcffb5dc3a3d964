/*
 * On the player's first entry it stops the Music-tagged source. One second later it plays
 * vulcan_music on that source and destroys this trigger.
 */
using UnityEngine;

public class GameMusicSwapTrigger : MonoBehaviour {

    public AudioClip vulcan_music;

    private bool isArmed = true;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (isArmed && other.gameObject.tag == "Player")
        {
            isArmed = false;
            AudioSource bgsrc = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
            bgsrc.Stop();
            Invoke("BeginNewMusic", 1f);
        }
    }

    void BeginNewMusic()
    {
        // Looked up again instead of cached, so the source is found fresh after the delay.
        AudioSource bgsrc = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
        bgsrc.clip = vulcan_music;
        bgsrc.Play();

        Destroy(gameObject);
    }
}
