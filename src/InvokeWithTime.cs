/*
 * Fires the event once, delay_time seconds after Start.
 */
using UnityEngine;
using UnityEngine.Events;

public class InvokeWithTime : MonoBehaviour {

	public UnityEvent invokeMethod;
	public float delay_time = 5.0f;


	// Use this for initialization
	void Start () {
		Invoke("InvokeMethods", delay_time);
	}

	void InvokeMethods(){
		invokeMethod.Invoke();
	}
		
}
