/*
 * Keeps this particle effect only if the enchantment flag is saved as 1, and draws it on the
 * Player sorting layer at order -5.
 */
using UnityEngine;

public class PatreonEnchantment : MonoBehaviour {

    void Awake()
    {
        if (PlayerPrefs.GetInt("patreon", -1) != 1)
        {
            Destroy(gameObject);
        }

        // Destroy is deferred, so this setup still runs on an object that is about to be removed.
        Renderer r = GetComponent<ParticleSystem>().GetComponent<Renderer>();
        r.sortingLayerName = "Player";
        r.sortingOrder = -5;
    }
}
