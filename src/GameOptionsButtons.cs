/*
 * Shows and hides a small options menu with volume, retry and main menu buttons, and mutes the
 * FMOD master bus. The bus is fetched in Awake, and volume_master is reapplied to it every frame.
 * Muting also pauses the bus until the next toggle. Scene changes go through TransitionManager,
 * and a retry reloads the active scene by build index.
 */
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using UnityEngine.UI;

public class GameOptionsButtons : MonoBehaviour
{
    public GameObject retryButton;
    public GameObject mainMenuButton;
    public Image volumeButton;
    public Sprite muteIcon;
    public Sprite soundIcon;
    private bool isActive = false;
    private float volume_master = 1;
    private float lastMasterVolume = 1;
    private Bus Master;
    private bool isMuted = false;

    private void Awake()
    {
        // "bus:/" is the FMOD Studio path of the master bus.
        Master = RuntimeManager.GetBus("bus:/");
    }

    private void Start()
    {
        DeactivateButtons();
    }
    private void Update()
    {
        Master.setVolume(volume_master);        
    }

    public void p_ShowOptionButtons()
    {
        // Each call flips visibility, so one button both opens and closes the menu.
        isActive = !isActive;

        if (isActive)
        {
            ActivateButtons();
        }
        else
        {
            DeactivateButtons();
        }
    }

    private void ActivateButtons()
    {
        volumeButton.gameObject.SetActive(true);
        retryButton.SetActive(true);
        mainMenuButton.SetActive(true);
    }

    public void DeactivateButtons()
    {
        volumeButton.gameObject.SetActive(false);
        retryButton.SetActive(false);
        mainMenuButton.SetActive(false);
    }

    public void p_CloseMenu()
    {
        // Resetting isActive makes the next p_ShowOptionButtons call open the menu again.
        isActive = false;
        DeactivateButtons();
    }

    public void p_MainMenu()
    {
        TransitionManager.instance.ChangeScene("MainMenu");
    }

    public void p_Retry()
    {
        // Reloading by build index restarts whichever scene is active.
        TransitionManager.instance.ChangeScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    public void p_MuteUnmute()
    {
        // Mute, pause and the button icon are set together on each flip so they stay in step with
        // isMuted.
        isMuted = !isMuted;

        if (isMuted)
        {
            Master.setMute(true);
            Master.setPaused(true);
            volumeButton.sprite = muteIcon;
        }
        else
        {
            Master.setMute(false);
            Master.setPaused(false);
            volumeButton.sprite = soundIcon;


        }
        
    }
}
