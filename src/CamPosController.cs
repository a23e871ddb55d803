/*
 * Plays camera animator states for the win and level-exit shots and routes scene changes through
 * TransitionManager. Key B plays BackCam and shows winPanel five real seconds later. Key F plays
 * MainMenuCam. The public p_ methods start a level exit, reload the current scene or load
 * MainMenu.
 */
using Cinemachine;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CamPosController : MonoBehaviour
{
    public Animator cameraAnimator;
    private Camera mainCamera;
    CinemachineStateDrivenCamera cameras;
    [Header("WinElements")]
    public GameObject winPanel;
    void Start()
    {
        mainCamera = Camera.main;
        cameras = GetComponent<CinemachineStateDrivenCamera>();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {                        
            StartCoroutine(WinCoroutine());            
        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            cameraAnimator.Play("MainMenuCam");
        }
    }
    IEnumerator WinCoroutine()
    {
        cameraAnimator.Play("BackCam");
        // A realtime wait keeps counting even when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(5);
        winPanel.SetActive(true);
    }

    IEnumerator OutLevelCoroutine(string NextLevel)
    {
        cameraAnimator.Play("OutLevelCam");
        // The scene change waits 1.5 real seconds after OutLevelCam starts.
        yield return new WaitForSecondsRealtime(1.5f);
        TransitionManager.instance.ChangeScene(NextLevel);    
    }

    public void p_NextLevel(string NextLevel)
    {
        StartCoroutine(OutLevelCoroutine(NextLevel));
    }

    public void p_RetryLevel()
    {
        // Reloading by build index restarts whichever scene is active, without needing its name.
        TransitionManager.instance.ChangeScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void p_MainMenu()
    {
        TransitionManager.instance.ChangeScene("MainMenu");
    }
}
