/*
 * Gives the Button on this object UI focus when it starts and each time it is re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSelectTest : MonoBehaviour {

    private Button btn;
	
    void Awake ()
    {
		btn = GetComponent<Button> ();
	}

    void Start()
    {
        if(btn != null)
            btn.Select();
    }

    void OnEnable()
    {
        if(btn != null)
            btn.Select();
    }
}
