/*
 * Destroys this object once its particle system's duration has elapsed.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class DestroyParticleSysAfterPlay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Destroy(gameObject, GetComponent<ParticleSystem>().duration);
	}
}
