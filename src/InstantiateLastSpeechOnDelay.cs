/*
 * Spawns the last speech bubble prefab one second after this object starts.
 */
using UnityEngine;

public class InstantiateLastSpeechOnDelay : MonoBehaviour {

    public GameObject lastSpeechBubble;
	// Use this for initialization
	void Start () {
        Invoke("DoIt", 1f);
	}
	
	void DoIt()
    {
        Instantiate(lastSpeechBubble);
    }
}
