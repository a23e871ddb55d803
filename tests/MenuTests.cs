/*
 * Loads "MainMenu" with Start, drives it with button, click, mouse and wait commands, and checks
 * camera animator states, music and bus events in Engine.log, sprite names and engine settings
 * such as Time.timeScale, QualitySettings.level and Screen.fullScreen. Timing is checked by
 * bracketing an event between two waits, and Line compares where lines fall in the log to prove
 * their order.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The main menu "MainMenu", played through the example host's commands.</summary>
public class MenuTests : Game
{
    /// <summary>
    /// This takes the first occurrence; an absent line gives -1, which comes before every logged
    /// line.
    /// </summary>
    static int Line(string line) => Engine.log.IndexOf(line);

    [Fact]
    public void MenuPagesMoveTheCameraWithButtonSoundsAndQuit()
    {
        Start("MainMenu", "wait 0.1");
        Assert.True(Logged("MainCamera animator: MainMenuCam"));
        Assert.True(Logged("event event:/Music/MainMenu start"));
        // Each page button sets the MainCamera animator state at once with no wait, and the loop
        // ends back on MainMenuCam.
        foreach ((string page, string camera) in new[] { ("p_SettingsMenu", "SettingsCam"), ("p_CreditsMenu", "CreditsCam"),
            ("p_ControlsMenu", "ControlsCam"), ("p_LevelsMenu", "LevelsCam"), ("p_MainMenu", "MainMenuCam") })
        {
            Do("button MainMenu " + page);
            Assert.Equal(camera, Get<Animator>("MainCamera").state);
        }
        Do("button MainMenu ButtonSelectSound", "button MainMenu ButtonPressSound", "button MainMenu p_Quit");
        Assert.True(Logged("sound event:/UI/Button_select"));
        Assert.True(Logged("sound event:/UI/Button_press"));
        Assert.True(Logged("quit"));
    }

    [Fact]
    public void PlayEndsTheMusicAndReachesTheFirstLevel()
    {
        Start("MainMenu", "wait 0.1");
        // The slowed timeScale shows that p_PlayGame restores it to 1.
        Time.timeScale = 0.5f;
        Do("button MainMenu p_PlayGame");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Logged("event event:/Music/MainMenu MenuMusicEnding = 1"));
        // GameCam arrives between 1.7 and 1.8 s after the press, and the level loads within 2 s
        // more, after both the music stop and the transition's end trigger.
        Do("wait 1.7");
        Assert.False(Logged("MainCamera animator: GameCam"));
        Do("wait 0.1");
        Assert.True(Logged("MainCamera animator: GameCam"));
        Do("wait 2");
        Assert.True(Logged("scene Lvl2 1"));
        Assert.True(Line("event event:/Music/MainMenu stop IMMEDIATE") < Line("scene Lvl2 1"));
        Assert.True(Line("TransitionManager animator trigger: end") < Line("scene Lvl2 1"));
    }

    [Fact]
    public void SelectingALevelStopsTheMusicAndLoadsIt()
    {
        // Selecting a level stops the music at once but loads the level only after a delay, by 1.6
        // s.
        Start("MainMenu", "wait 0.1", "button Levels SelectLevel Lvl2 1");
        Assert.True(Logged("event event:/Music/MainMenu stop IMMEDIATE"));
        Assert.False(Logged("scene Lvl2 1"));
        Do("wait 1.6");
        Assert.True(Logged("scene Lvl2 1"));
    }

    [Fact]
    public void OptionsListTheScreenModesAndSetQualityAndFullscreen()
    {
        Start("MainMenu", "wait 0.1", "button Options SetQuality 2", "button Options SetFullscreen true");
        TMP_Dropdown dropdown = Get<TMP_Dropdown>("ResolutionDropdown");
        // Both 1920 X 1080 entries are kept, and value 2 selects the second of them.
        Assert.Equal(new[] { "1280 X 720", "1920 X 1080", "1920 X 1080" }, dropdown.options);
        Assert.Equal(2, dropdown.value);
        Assert.Equal("1920 X 1080", dropdown.captionText);
        Assert.Equal(144, Application.targetFrameRate);
        Assert.Equal(2, QualitySettings.level);
        Assert.True(Logged("Quality set to: 2"));
        Assert.True(Screen.fullScreen);
    }

    [Fact]
    public void VolumesSetTheirBuses()
    {
        // Master maps to bus:/, music to bus:/Music and effects to bus:/SoundEffects.
        Start("MainMenu", "button Options SetVolume_master 0.8", "button Options SetVolume_music 0.3", "button Options SetVolume_soundEffects 0.2");
        Assert.True(Logged("bus bus:/ volume 0.8"));
        Assert.True(Logged("bus bus:/Music volume 0.3"));
        Assert.True(Logged("bus bus:/SoundEffects volume 0.2"));
    }

    [Fact]
    public void PlayButtonSwapsItsIcon()
    {
        Start("MainMenu", "button PlayButton ButtonSelected");
        Assert.Equal("playicon", Get<UnityEngine.UI.Image>("PlayButton").sprite.name);
        Do("button PlayButton ButtonNotSelected");
        Assert.Equal("pausedicon", Get<UnityEngine.UI.Image>("PlayButton").sprite.name);
    }

    [Fact]
    public void TheLinkOpensAtMostOnceASecond()
    {
        // A second click on (6,-3) 0.9 s after the first is ignored, and a third one 1.0 s after
        // the first opens the link again.
        Start("MainMenu", "click 6 -3", "wait 0.9", "click 6 -3");
        Assert.Single(Engine.log, "open https://example.com/");
        Do("wait 0.1", "click 6 -3");
        Assert.Equal(2, Engine.log.Count(l => l == "open https://example.com/"));
    }

    [Fact]
    public void SceneryFollowsTheMouseScrollsTurnsAndBindsTheCanvas()
    {
        // With the mouse at (960, 540), Layer2 moves twice as far as Layer1: 0.5 against 0.25.
        Start("MainMenu", "mouse 960 540");
        Assert.Equal(new Vector3(0.25f, 0.25f), Find("Layer1").transform.position);
        Assert.Equal(new Vector3(0.5f, 0.5f), Find("Layer2").transform.position);
        float sky1 = Find("Sky1").transform.position.x;
        // Sky1 moves 2 left per second, and the skybox _Rotation stays at Time.time times 2.
        Do("wait 1");
        Assert.Equal(sky1 - 2, Find("Sky1").transform.position.x, 3);
        Assert.Equal(Time.time * 2, RenderSettings.skybox.floats["_Rotation"], 3);
        Canvas canvas = Get<Canvas>("Canvas");
        Assert.Equal(Get<Camera>("MainCamera"), canvas.worldCamera);
        // Once the main camera is destroyed, the canvas picks up a new camera tagged MainCamera
        // within 0.04 s.
        Object.Destroy(Find("MainCamera"));
        Camera next = new GameObject("NextCamera") { tag = "MainCamera" }.AddComponent<Camera>();
        Do("wait 0.04");
        Assert.Equal(next, canvas.worldCamera);
    }

    [Fact]
    public void ASkyTileWrapsPastTheEndPoint()
    {
        Start("MainMenu", "wait 0.1");
        // Sky tiles are spaced 4 apart. After 2 s at 2 per second the row has moved one spacing,
        // Sky6 has wrapped to sit 4 past Sky7, and every tile stays within -12 to 16.
        Assert.Equal(Find("Sky1").transform.position.x + 4, Find("Sky7").transform.position.x, 3);
        Do("wait 2");
        Assert.Equal(Find("Sky7").transform.position.x + 4, Find("Sky6").transform.position.x, 3);
        Assert.All(Enumerable.Range(1, 7), i => Assert.InRange(Find("Sky" + i).transform.position.x, -12, 16));
    }

    [Fact]
    public void TheQuitButtonIsHiddenOnlyOnAListedPlatform()
    {
        Start("MainMenu", "wait 0.1");
        Assert.True(Find("QuitButton").activeSelf);
        // The menu is reloaded after the platform changes, so the quit button's visibility is set
        // as the scene starts.
        Engine.SetPlatform(RuntimePlatform.WebGLPlayer);
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
        Do("wait 0.1");
        Assert.False(Find("QuitButton").activeSelf);
    }

    [Fact]
    public void DropdownSampleWritesBothValuesOrAsksForASelection()
    {
        // With nothing chosen the sample reports an error, and after PlaceholderDropdown is set to
        // 1 it writes both values.
        Start("MainMenu", "button DropdownSample OnButtonClick");
        Assert.Equal("Error: Please make a selection", Get<TextMeshProUGUI>("SampleText").text);
        Do("button PlaceholderDropdown value 1", "button DropdownSample OnButtonClick");
        Assert.Equal("Selected values:\n0 - 1", Get<TextMeshProUGUI>("SampleText").text);
    }
}
