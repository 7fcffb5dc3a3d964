/*
 * Clears every saved PlayerPrefs entry when the button calls ButtonClicked.
 */
using UnityEngine;

public class TestButtonDeletePrefs : MonoBehaviour {

	public void ButtonClicked () {
		PlayerPrefs.DeleteAll();
	}
}
