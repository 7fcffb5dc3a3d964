/*
 * Runs this particle system only while the player is within 11 units, checking once a second for
 * as long as the object is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleSystemOptimizer : MonoBehaviour {

    private GameObject character;
    private ParticleSystem this_system;

    private void Awake()
    {
        character = GameObject.FindGameObjectWithTag("Player");
        this_system = GetComponent<ParticleSystem>();
        this_system.Stop();
    }

    void Start ()
    {
        StartCoroutine(check_distance());
	}
	
	IEnumerator check_distance()
    {
		while(true)
        {
            // The conversion to Vector2 drops z, so only the x and y distance counts.
            float distance2player = Vector2.Distance(transform.position, character.transform.position);
            if (distance2player < 11f)
            {
                this_system.Play();
            } else
            {
                this_system.Stop();
            }

            yield return new WaitForSeconds(1f);
        }
    }
}
