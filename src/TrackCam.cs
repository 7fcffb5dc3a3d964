/*
 * Each LateUpdate, moves this object onto stare_point while one is assigned.
 */
using UnityEngine;

public class TrackCam : MonoBehaviour {

	public Transform stare_point;

	
	void LateUpdate () {
		if(stare_point){
			transform.position = stare_point.position;
		}
	}
}
