/*
 * Starts on Start and fires the event every repeat_time seconds, first after one full interval.
 */
using UnityEngine;
using UnityEngine.Events;

public class InvokeRepeatingOnInterval : MonoBehaviour {

	public UnityEvent invokeMethod;

	public bool is_invoking = true;
	public float repeat_time = 5.0f;

	void Start(){
		InvokeRepeating("InvokeMethods", repeat_time, repeat_time);
	}

	void InvokeMethods(){
		invokeMethod.Invoke();
	}
	
}
