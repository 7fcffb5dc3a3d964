/*
 * Pause controller. The Cancel button toggles the pause menu and freezes time by setting timeScale
 * to 0, but only while pausing is allowed and the player is alive. When Steam is initialized,
 * opening the Steam overlay pauses the same way and closing it resumes. isAllowed is static, so
 * other scripts such as the intro screen can block pausing.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;

public class PauseCanvas : MonoBehaviour {

    public GameObject pause_menu;
    bool isPaused;
    public static bool isAllowed = true;

    protected Steamworks.Callback<Steamworks.GameOverlayActivated_t> m_GameOverlayActivated;

    void OnEnable()
    {
        if (SteamManager.Initialized)
        {
            m_GameOverlayActivated = Steamworks.Callback<Steamworks.GameOverlayActivated_t>.Create(OnGameOverlayActivated);
        }
    }

    void OnGameOverlayActivated(Steamworks.GameOverlayActivated_t pCallback)
    {
        if (pCallback.m_bActive != 0)
        {
            isPaused = true;
            pause_menu.SetActive(true);
            Time.timeScale = 0f;
            
        }
        else
        {
            ContinueButton();
        }
    }

    void Awake()
    {
        isPaused = false;
    }

    public void AllowPausing()
    {
        isAllowed = true;
    }

	void Update ()
    {
        // Update keeps running at timeScale 0, so the same key can also unpause.
        if (isAllowed && Platformer2DUserControl.isAlive && CrossPlatformInputManager.GetButtonDown("Cancel"))
        {
            if (!isPaused)
            {
                isPaused = true;
                pause_menu.SetActive(true);
                Time.timeScale = 0f;
            } else
            {
                ContinueButton();
            }
        }
	}

    public void QuitButton()
    {
        // Time is restored before the scene change so the menu does not load frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene("Menu");
    }

    public void ContinueButton()
    {
        Time.timeScale = 1f;
        isPaused = false;
        pause_menu.SetActive(false);
    }

}
