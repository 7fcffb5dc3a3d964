using UnityEngine;

/// <summary>
/// Plays the game's sound effects as one-shots through the AudioSource on the scene's SFX object.
/// </summary>
public class SFXController : MonoBehaviour {

	private static AudioSource sfx_src;

	void Awake () {
		sfx_src = GetComponent<AudioSource>();
	}

	/// <summary>
	/// Plays one clip of the set, picked at random.
	/// </summary>
	public static void PlayClip(params AudioClip[] clips){
		sfx_src.PlayOneShot(clips[Random.Range(0, clips.Length)]);
	}
}
