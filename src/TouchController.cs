/*
 * When a touch begins, casts a ray from the main camera through that touch. If it hits a collider
 * tagged "G" within 100 units, it stores the hit point. SetAllowed turns this on or off.
 * SetTouchPoint2D casts a 2D ray forward from a point and only logs any hit on "G".
 */
using UnityEngine;

public class TouchController : MonoBehaviour {

	private bool isAllowed = true;

	private Vector3 rayHitPnt = Vector3.zero;

	// Use this for initialization
	void Awake () {
		SetAllowed(true);
	}

	public void SetAllowed(bool b){
		isAllowed = b;
	}
	
	// Update is called once per frame
	void Update () {
		if(isAllowed == true && Input.touchCount > 0){
			// Only the first touch is checked, and only on its first frame.
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				SetEndPoint(ray);
			}
		}

	}

	public void SetEndPoint(Ray ray){
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 100.0f) && hit.collider.tag == "G"){
			rayHitPnt = hit.point;
		}
	}

	public void SetTouchPoint2D(Vector3 touch_pos){
		Debug.Log("SetTouchPoint2D called");
		RaycastHit2D hit = Physics2D.Raycast(touch_pos, Vector3.forward, 100.0f);
		if(hit.collider != null){
			if(hit.collider.tag == "G"){
				Debug.Log("hit G at: "+ hit.point);
			}
		}
	}
	
}
