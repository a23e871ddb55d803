/*
 * Drives the main menu: each p_ method plays a named camera animation state to show a panel, and
 * Start creates and starts an FMOD music instance. p_PlayGame sets the music's ending parameter,
 * then runs two timers side by side: after 1.75 seconds the game camera plays and
 * TransitionManager loads firstLevelName, and after 2.5 seconds the music stops immediately.
 * LevelsMenu also calls StopMainMenuMusic, so the instance must exist before a level is chosen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FMODUnity;
using FMOD.Studio;

public class MainMenu : MonoBehaviour
{
    public Animator cameraAnimator;
    public string firstLevelName = "Lvl2 1";

    //FMOD Music
    private FMOD.Studio.EventInstance mainMenuMusic_fmodinstance;
    public FMODUnity.EventReference mainMenuMusic_unityRef;

    void Start()
    {
        cameraAnimator.Play("MainMenuCam");
        mainMenuMusic_fmodinstance = RuntimeManager.CreateInstance(mainMenuMusic_unityRef);
        mainMenuMusic_fmodinstance.start();        
    }

    public void p_MainMenu()
    {
        cameraAnimator.Play("MainMenuCam");
    }

    public void p_SettingsMenu()
    {
        cameraAnimator.Play("SettingsCam");
    }

    public void p_CreditsMenu()
    {
        cameraAnimator.Play("CreditsCam");
    }

    public void p_ControlsMenu()
    {
        cameraAnimator.Play("ControlsCam");
    }

    public void p_LevelsMenu()
    {
        cameraAnimator.Play("LevelsCam");
    }

    public void p_Quit()
    {
        Application.Quit();
    }

    public void p_PlayGame()
    { 
        // WaitForSeconds uses scaled time, so timeScale must be nonzero for both timers to finish.
        Time.timeScale = 1;
        StartMainMenuMusicTransition();
        StartCoroutine(MusicEnd(2.5f));
        StartCoroutine(StartTransition(1.75f));
    }

    public void ButtonSelectSound()
    {
        RuntimeManager.PlayOneShot("event:/UI/Button_select");
    }

    public void ButtonPressSound()
    {
        RuntimeManager.PlayOneShot("event:/UI/Button_press");
    }

    public IEnumerator MusicEnd(float time)
    {
        yield return new WaitForSeconds(time);
        StopMainMenuMusic();
    }

    public IEnumerator StartTransition(float time)
    {
        yield return new WaitForSeconds(time);
        cameraAnimator.Play("GameCam");
        TransitionManager.instance.ChangeScene(firstLevelName);
        
    }

    public void StartMainMenuMusicTransition()
    {
        mainMenuMusic_fmodinstance.setParameterByName("MenuMusicEnding", 1);
    }

    public void StopMainMenuMusic()
    {
        // IMMEDIATE cuts the music without its fade-out.
        mainMenuMusic_fmodinstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
    }

}
