/*
 * Short-lived spell: it plays its sound on spawn and destroys itself after two seconds. The first
 * player or enemy to enter its trigger gets a random impulse and random damage. isArmed limits it
 * to one hit in total.
 */
using UnityEngine;

public class ExplosionSpell : MonoBehaviour {

    public AudioClip spell_sfx;
    public int damage = 15;
    private bool isArmed = true;

    private void Start()
    {
        Destroy(gameObject, 2f);
        SFXController.PlayClip(spell_sfx);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (isArmed && other.gameObject.tag == "Player")
        {
            isArmed = false;
            //Add explode force
            float side = Random.Range(-5f, 5f);
            float up = Random.Range(0f, 5f);
            // The impulse is up to 5 sideways in either direction and 0 to 5 upward. Player damage
            // is Random.Range(damage / 2, damage), which is 7 to 14 for the default 15.
            other.attachedRigidbody.AddForce(new Vector2(side, up), ForceMode2D.Impulse);

            // 'apply damage' method
            other.gameObject.SendMessage("ApplyDamage", Random.Range(damage / 2, damage));

        } else
        if (isArmed && other.gameObject.tag == "Enemy")
        {
            // Enemies take 5 up to damage minus 1, which is 5 to 14 by default.
            float side = Random.Range(-5f, 5f);
            float up = Random.Range(0f, 5f);
            other.attachedRigidbody.AddForce(new Vector2(side, up), ForceMode2D.Impulse);

            // 'apply damage' method
            other.gameObject.SendMessage("ApplyDamage", Random.Range(5, damage));
            isArmed = false;
        }
    }
}
