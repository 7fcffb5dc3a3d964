/*
 * Boss that jumps between TeleportPoint-tagged positions, attacking after each timed teleport and
 * dodging after each hit. Awake starts the repeating Teleport loop. ApplyDamage lowers health,
 * spawns fire at the head and schedules TeleportWithoutAttack. Once isDead is set, both teleports
 * do nothing, and a delayed call shows the win screen.
 */
using UnityEngine;

public class Boss : MonoBehaviour {

	public AudioClip hurt, sfx_death, sfx_attack, sfx_teleport;
	private bool isDead;
	private Animator anim;
	public AnimationClip attackAnimationForTiming, deathAnimationForTiming;
	public GameObject[] teleport_pnts;
    private Transform player_transform;

    public GameObject firesystem;

    public Transform head_position;

    public int health = 100;

    void Awake()
    {
        player_transform = GameObject.FindGameObjectWithTag("Player").transform;
        anim = GetComponent<Animator>();
		teleport_pnts = GameObject.FindGameObjectsWithTag ("TeleportPoint");
		// The first teleport comes after 1 second, then one every attack clip length plus 0.28 s,
		// so a 1.2 s clip repeats every 1.48 s.
		InvokeRepeating ("Teleport", 1.0f, attackAnimationForTiming.length + 0.28f);
    }

	public void PlayerDied(){
	}
	
	public virtual void ApplyDamage(int amount)
	{
		SFXController.PlayClip (new AudioClip[] { hurt });
		health -= amount;
		Instantiate (firesystem, head_position.position, Quaternion.identity);
		// isDead makes the death sequence run only once, even if hits keep arriving.
		if (health <= 0 && !isDead)
		{
			isDead = true;
			Death ();
			SFXController.PlayClip (new AudioClip[]{sfx_death});
		} 
		// Scheduled even on the killing hit; the teleport then returns early because the boss is
		// dead.
		Invoke("TeleportWithoutAttack", 0.5f);
	}

	public void Death(){
		anim.SetTrigger("Death");
		// Music returns to full volume, and the win screen follows 6 seconds later.
		GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>().volume = 1f;
		Invoke("DelayedWinTransition",6f);
	}

	public void Teleport(){
		if (!isDead) {
			SFXController.PlayClip (new AudioClip[]{sfx_teleport});
			// Needs at least one TeleportPoint; an empty array makes this index fail. The parent
			// is moved, so everything under it travels too.
			gameObject.transform.parent.position = teleport_pnts [Random.Range (0, teleport_pnts.Length)].transform.position;
			//Flip ass here
			if (player_transform.transform.position.x > transform.position.x) {
				transform.parent.localScale = new Vector2 (-1, 1);
			} else {
				transform.parent.localScale = new Vector2 (1, 1);
			}
			if (!isDead) {
				anim.SetTrigger ("Attack");
			}
		}
	}

	public void TeleportWithoutAttack(){
		if (!isDead) {
			SFXController.PlayClip (new AudioClip[]{sfx_teleport});
			gameObject.transform.parent.position = teleport_pnts [Random.Range (0, teleport_pnts.Length)].transform.position;
			//Flip ass here
			if (player_transform.transform.position.x > transform.position.x) {
				transform.parent.localScale = new Vector2 (-1, 1);
			} else {
				transform.parent.localScale = new Vector2 (1, 1);
			}
		}
	}
	private void DelayedWinTransition(){
		GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> ().GameWinScreen ();
		PlayerPrefs.SetInt ("Boss", 0);
	}
}
