using UnityEngine;

public class AxeLabel : MonoBehaviour {

	private UnityEngine.UI.Text health_label_txt;
	const string healthWord = "axes ";

	void Awake(){
		health_label_txt = GetComponent<UnityEngine.UI.Text> ();
	}

	public void SetAxeLabel(int number){
		// SetAxeLabel(1) shows "axes 1/2"; the 2 matches the pickup limit.
		health_label_txt.text = healthWord + number +"/2";
	}
}
