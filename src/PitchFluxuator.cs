/*
 * Sets this audio source's pitch to a new random value between 0.96 and 1.2 every second while the
 * object is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PitchFluxuator : MonoBehaviour {

    private AudioSource audio_src;

    private void Awake()
    {
        audio_src = GetComponent<AudioSource>();
    }

    void Start () {
        StartCoroutine(flux());
	}
	
	IEnumerator flux()
    {
        while(true)
        {
            audio_src.pitch = Random.Range(0.96f, 1.2f);
            yield return new WaitForSeconds(1f);
        }
    }
}
