/*
 * Escape toggles pause: pausing freezes time and shows the panel at once, while resuming waits a
 * tenth of a real second before restoring time and hiding it. Retry and main menu restore time and
 * leave loading to TransitionManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using FMODUnity;

public class PauseMenu : MonoBehaviour
{
    public GameObject pauseMenuPanel;

    public bool isGamePaused { get; private set; }

    private void Awake()
    {
        pauseMenuPanel.SetActive(false);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isGamePaused)
            {
                p_ContinueGame();
            }
            else if (!isGamePaused)
            {
                p_PauseGame();
            }
        }
    }

    public void p_PauseGame()
    {
        Time.timeScale = 0f;
        isGamePaused = true;
        pauseMenuPanel.SetActive(true);
    }

    public void p_ContinueGame()
    {
        StartCoroutine(ResumeGameCoroutine());
    }

    IEnumerator ResumeGameCoroutine()
    {
        // A realtime wait is needed because timeScale is still 0; isGamePaused stays true until it
        // ends, so Escape pressed meanwhile starts another resume.
        yield return new WaitForSecondsRealtime(0.1f);
        Time.timeScale = 1f;
        isGamePaused = false;
        pauseMenuPanel.SetActive(false);
    }

    public void p_RetryGame()
    {
        // Reset first because the transition waits on scaled time.
        Time.timeScale = 1f;
        isGamePaused = false;
        TransitionManager.instance.ChangeScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void p_MainMenu()
    {
        
        Time.timeScale = 1f;
        isGamePaused = false;
        TransitionManager.instance.ChangeScene("MainMenu");
        
    }

    public void ButtonSelectSound()
    {
        RuntimeManager.PlayOneShot("event:/UI/Button_select");
    }

    public void ButtonPressSound()
    {
        RuntimeManager.PlayOneShot("event:/UI/Button_press");
    }
}
