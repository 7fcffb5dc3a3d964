/*
 * Shows health on this object's Text as the word health, a space and the number; for example, 75
 * is shown as health 75.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthLabel : MonoBehaviour {

    Text health_label_txt;
    private const string healthWord = "health ";

    void Awake()
    {
        health_label_txt = GetComponent<Text>();
    }

    public void SetHealthLabel(int health_value)
    {
        health_label_txt.text = healthWord + health_value.ToString();
    }
}
