/*
 * Runs one level's flow: the intro camera sequence, HUD visibility, the remaining-roots counter
 * and the end sequences. GameReady plays camera states and then calls Manager.StartPlaying, which
 * lets input through elsewhere. Update hides the HUD whenever play is not active and shows it
 * otherwise. EndGame, reached from Manager on a win or loss, starts the matching camera coroutine.
 * The p_ methods pass scene changes to TransitionManager.
 */
using FMODUnity;
using System.Collections;
using UnityEngine;
using TMPro;

public class LevelController : MonoBehaviour
{
    public TextMeshProUGUI numRootText;
    public int maxRoot = 10;
    /// <summary>
    /// Raised and lowered by CuadradoRaices as roots are placed and removed. With maxRoot 10 and
    /// numRoot 3, the counter shows 7.
    /// </summary>
    public int numRoot;
    public string nextScene;

    public float StartDelay;
    public float WinDelay;
    public float LoseDelay;

    public Animator cameraAnimator;


    [Header("HUDElements")]
    public GameObject[] hudElements;

    [Header("WinElements")]
    public GameObject winPanel;

    [Header("LoseElements")]
    public GameObject losePanel;

    public GameObject deathCamera;

    void Start()
    {
        StartCoroutine(GameReady());
    }
    void Update()
    {
        if (Manager.Instance.win || Manager.Instance.lost || !Manager.Instance.readyToPlay)
        {
            // hudElements must be non-empty. The first element stands for the whole set, so
            // toggling happens once per state change, not every frame.
            if (hudElements[0].activeSelf)
            {
                for (int i = 0; i < hudElements.Length; i++)
                {
                    hudElements[i].SetActive(false);
                }            
            }
            
        }
        else if (!hudElements[0].activeSelf)
        {
            for (int i = 0; i < hudElements.Length; i++)
            {
                hudElements[i].SetActive(true);
            }
        }

        // Once the limit is reached highlights are cleared, because CanPutRoot refuses new roots
        // at maxRoot.
        if (numRoot == maxRoot) {
            Manager.Instance.DestroyTileBlink();
        }

        int remainingRoots = maxRoot - numRoot;
        numRootText.text = remainingRoots.ToString();
    }

    public void EndGame(bool win)
    {
        if (win)
        {
            StartCoroutine(WinCoroutine());
        }
        else
        {            
            StartCoroutine(LoseCoroutine());

        }
    }

    IEnumerator GameReady()
    {
        cameraAnimator.Play("InLevelCam");
        // BackCam is requested one frame after InLevelCam.
        yield return new WaitForEndOfFrame();
        if (cameraAnimator != null)
        {
            cameraAnimator.Play("BackCam");
        }
        // These two scaled two-second waits put StartPlaying about four seconds after the scene
        // starts.
        yield return new WaitForSeconds(2);
        if (cameraAnimator != null)
        {
            cameraAnimator.Play("LevelCam");
        }
        yield return new WaitForSeconds(2);
        Manager.Instance.StartPlaying();
    }

    public void p_Win()
    {
        TransitionManager.instance.ChangeScene(nextScene);
    }

    public void p_NextLevel(string SceneName)
    {
        cameraAnimator.Play("OutLevelCam");
        TransitionManager.instance.ChangeScene(SceneName);
    }

    public void p_Retry()
    {
        TransitionManager.instance.ResetScene();
    }

    public void p_ToMenu()
    {
        TransitionManager.instance.ChangeScene("MainMenu");
    }

    IEnumerator WinCoroutine()
    {
        DisableHUDElements();
        if (winPanel != null)
        {
            winPanel.SetActive(true);
        }        
        if (cameraAnimator != null)
        {            
            cameraAnimator.Play("BackCam");
        }
        // Realtime waits keep the sequence running even if time is scaled or stopped.
        yield return new WaitForSecondsRealtime(4);

        if (cameraAnimator != null)
        {         
            cameraAnimator.Play("WinLoseCam");
        }
        yield return new WaitForSecondsRealtime(2);        
    }

    IEnumerator LoseCoroutine()
    {        
        DisableHUDElements();
        Vector3 camPos = deathCamera.transform.position;

        // The death camera moves to the x of the first plant whose alimentHave is zero or below
        // and keeps its own y and z. If no plant matches, it stays where it is.
        GameObject[] Plants = Manager.Instance.m_plants;
        for (int i = 0; i < Plants.Length; i++)
        {
            if (Plants[i].GetComponent<PlantsController>().ActualNeeds.alimentHave <= 0)
            {
                camPos = new Vector3(Plants[i].transform.position.x, deathCamera.transform.position.y, deathCamera.transform.position.z);
                break;
            }
        }
        deathCamera.transform.position = camPos;
        if (losePanel != null)
        {
            losePanel.SetActive(true);
        }

        if (cameraAnimator != null)
        {
            cameraAnimator.Play("DeathCam");
        }
        yield return new WaitForSecondsRealtime(4);
        if (cameraAnimator != null)
        {            
            cameraAnimator.Play("BackCam");
        }
        yield return new WaitForSecondsRealtime(2);
        if (cameraAnimator != null)
        {           
            cameraAnimator.Play("WinLoseCam");
        }
        yield return new WaitForSecondsRealtime(2);
    }

    private void DisableHUDElements()
    {
        if (hudElements.Length > 0)
        {
            for (int i = 0; i < hudElements.Length; i++)
            {
                hudElements[i].SetActive(false);   
            }
        }
    }
}
