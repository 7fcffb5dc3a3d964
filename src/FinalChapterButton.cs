/*
 * Removes this button on enable unless the final chapter flag is saved as 1.
 */
using UnityEngine;

public class FinalChapterButton : MonoBehaviour {

	void OnEnable()
    {
        if (PlayerPrefs.GetInt("final chapter", 0) != 1)
        {
            Destroy(gameObject);
        }
    }
}
