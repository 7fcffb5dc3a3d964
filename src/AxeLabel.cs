/*
 * Writes the axe count into the Text on the same object, so 1 shows as "axes 1/2".
 */
using UnityEngine;

public class AxeLabel : MonoBehaviour {

	private UnityEngine.UI.Text axe_label_txt;
	const string axeWord = "axes ";

	void Awake(){
		axe_label_txt = GetComponent<UnityEngine.UI.Text> ();
	}

	public void SetAxeLabel(int number){
		axe_label_txt.text = axeWord + number +"/2";
	}
}
