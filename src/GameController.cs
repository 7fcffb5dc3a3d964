/*
 * Handles player death and the win. The death sequence runs only once. It tells each Enemy-tagged
 * object that has an Enemy component to stop pursuing, and shows the death screen after one
 * second. GameWinScreen loads the end scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {
    public GameObject deathScreenCanvas;
    private bool hasLaunchedPlayerDeath = false;

    public void PlayerDeathSequence()
    {
        if (!hasLaunchedPlayerDeath)
        {
            hasLaunchedPlayerDeath = true;
            Invoke("InstantiateDeathScreen", 1f);

            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
            if (enemies != null)
            {
                foreach (GameObject g in enemies)
                {
                    // Only objects with an Enemy component get the message, because SendMessage
                    // logs an error when no receiver method exists.
                    if (g != null && g.GetComponent<Enemy>() != null)
                    {
                        g.SendMessage("PlayerDied");
                    }
                }
            }
        }
    }

    void InstantiateDeathScreen()
    {
        Instantiate(deathScreenCanvas);
    }

    public void GameWinScreen()
    {
        SceneManager.LoadScene("End Scene");
    }
}
