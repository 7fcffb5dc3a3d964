/*
 * Fires the inspector-assigned event when this component is destroyed.
 */
using UnityEngine;
using UnityEngine.Events;

public class InvokeOnDestroy : MonoBehaviour {

	public UnityEvent invokeMethod;

	void OnDestroy(){
		invokeMethod.Invoke();
	}
	
}
