using UnityEngine;
using UnityEngine.Events;

public class InvokeOnAwake : MonoBehaviour {

	public UnityEvent invokeMethod;

	// Use this for initialization
	void Awake () {
		// Runs in Awake, so listeners fire before this object's Start.
		invokeMethod.Invoke();
	}
	
}
