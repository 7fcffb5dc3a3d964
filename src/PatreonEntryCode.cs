/*
 * Code entry field that unlocks an enchantment. On each change, a match with the fixed code saves
 * the flag as 1, plays a sound and shows the label; any other text saves 0 and hides the label. On
 * load, a saved 1 shows the label and fills the field with the code.
 */
using UnityEngine;
using UnityEngine.UI;

public class PatreonEntryCode : MonoBehaviour {

    private InputField theInputField;
    public Text secret_label;

    public AudioClip sfx_enchantment;

    void Awake()
    {
        theInputField = GetComponent<InputField>();
        secret_label.gameObject.SetActive(false);

        // GetInt defaults to 0 here, so a missing key counts as locked.
        if (PlayerPrefs.GetInt("patreon") == 1)
        {
            secret_label.gameObject.SetActive(true);
            theInputField.text = "PIZZASHARK";
        }
    }
    public void ValueChanged()
    {
        HandleSecretChanged();
    }

    void HandleSecretChanged()
    {
        string secret_txt = theInputField.text;
        if (secret_txt == "PIZZASHARK")
        {
            PlayerPrefs.SetInt("patreon", 1);
            SFXController.PlayClip(sfx_enchantment);
            secret_label.gameObject.SetActive(true);
        }
        else
        {
            // Any edit away from the code locks it again.
            PlayerPrefs.SetInt("patreon", 0);
            secret_label.gameObject.SetActive(false);
        }
    }
}
