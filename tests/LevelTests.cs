/*
 * Loads the level "Lvl2 1" with Start, feeds it text commands through Start and Do (timed waits,
 * tile clicks and right-clicks by grid coordinate, key holds, scrolls, pans and button calls), and
 * then checks objects found by name, Manager.Instance and the lines gathered in Engine.log.
 * Playing and AtLevelTwo chain so that most facts start from a known point: past the intro, or
 * with the plant just grown to level 2. Tile (2,2) is the root at the plant from which the first
 * roots grow, and (4,1) is where SupplyRed is reached.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The level "Lvl2 1", played through the example host's commands.</summary>
public class LevelTests : Game
{
    /// <summary>
    /// These clicks grow roots on (3,2) and then (4,2), and the click on (4,1) links SupplyRed to
    /// (4,2), as ClickingANeededSupplyConnectsItWithItsParticles checks step by step.
    /// </summary>
    static readonly string[] ToRed = { "click 3 2", "click 4 2", "click 4 1" };

    /// <summary>
    /// The leading 4.1 s comes from IntroOpensPlayAfterFourSeconds, where readyToPlay is still
    /// false at 2.1 s and true at 4.1 s, so the given commands reach a level that takes input.
    /// </summary>
    static void Playing(params string[] commands) => Start("Lvl2 1", new[] { "wait 4.1" }.Concat(commands).ToArray());

    /// <summary>Red connected, a root grown toward blue, and the plant at level 2.</summary>
    static void AtLevelTwo() => Playing(ToRed.Concat(new[] { "click 2 2", "click 2 1", "wait 7" }).ToArray());

    /// <summary>
    /// Positions are formatted by the stub's Vector3.ToString, e.g. "(3, 2, 0)", and sorted as
    /// strings so expectations do not depend on spawn order; string order equals numeric order only
    /// for single non-negative digits.
    /// </summary>
    static string[] Blinks() => Engine.Objects.Where(g => g.name == "TileBlink(Clone)")
        .Select(g => g.transform.position.ToString()).OrderBy(p => p).ToArray();

    static string RootsLeft => Get<TextMeshProUGUI>("RootsText").text;

    static PlantsController Plant => Get<PlantsController>("Plant");

    /// <summary>
    /// This takes the last occurrence because camera states repeat, BackCam being logged in the
    /// intro and again after a loss or a win; a line never logged gives -1.
    /// </summary>
    static int Line(string line) => Engine.log.LastIndexOf(line);

    [Fact]
    public void IntroOpensPlayAfterFourSeconds()
    {
        // The waits bracket each intro step: two opening camera states by 1.9 s, LevelCam by 2.1
        // s, and the HUD and readyToPlay only by 4.1 s.
        Start("Lvl2 1", "wait 1.9");
        Assert.Equal(new[] { "CamStates animator: InLevelCam", "CamStates animator: BackCam" }, Engine.log.Where(l => l.StartsWith("CamStates")));
        Do("wait 0.2");
        Assert.True(Logged("CamStates animator: LevelCam"));
        Assert.False(Manager.Instance.readyToPlay);
        Assert.False(Find("HUD").activeSelf);
        Do("wait 2");
        Assert.True(Manager.Instance.readyToPlay);
        Assert.True(Find("HUD").activeSelf);
        Assert.Equal("4", RootsLeft);
        Assert.True(Get<SpriteRenderer>("LevelController").enabled);
        // The first offers are the free neighbours of (2,2); (2,3), the tile used to click the
        // plant, is not among them.
        Assert.Equal(new[] { "(1, 2, 0)", "(2, 1, 0)", "(3, 2, 0)" }, Blinks());
    }

    [Fact]
    public void ClickingAFreeTileNextToTheSelectionGrowsARoot()
    {
        Playing();
        // This count is passed to Since so that the sound check is tied to this click rather than
        // to earlier steps.
        int before = Engine.log.Count;
        Do("click 3 2");
        CuadradoRaices tile = Get<CuadradoRaices>("Tile 3,2");
        Assert.Equal(Get<CuadradoRaices>("Tile 2,2"), tile.m_Parent);
        Assert.Equal("3", RootsLeft);
        Assert.Equal("root1", Get<SpriteRenderer>("Tile 3,2").sprite.name);
        Assert.Equal("root1", Get<SpriteMask>("Tile 3,2").sprite.name);
        Assert.Equal("plantaRoot03", Get<SpriteRenderer>("Tile 2,2").sprite.name);
        Assert.Equal(tile, Manager.Instance.lastRootSelected);
        // LevelController's x follows the selected tile: 3 here, and 2 after (2,2) is reselected
        // in ClickingARootedTileSelectsIt.
        Assert.Equal(3, Find("LevelController").transform.position.x);
        // The offers move to the new tip (3,2), leaving out the already rooted (2,2).
        Assert.Equal(new[] { "(3, 1, 0)", "(4, 2, 0)" }, Blinks());
        Assert.Contains("sound event:/Root/Root_place", Since(before));
    }

    [Fact]
    public void RootsAreRefusedOffTheSelectionBesideThreeRocksAndPastTheBudget()
    {
        // (1,1) meets the selected (2,2) only at a corner, so this click is refused.
        Playing("click 1 1");
        Assert.Null(Get<CuadradoRaices>("Tile 1,1").m_Parent);
        // (1,2) and (1,1) each take a root, leaving 2, and (0,1) is the tile the name places
        // beside three rocks.
        Do("click 1 2", "click 1 1", "click 0 1");
        Assert.Null(Get<CuadradoRaices>("Tile 0,1").m_Parent);
        // (1,0) and then (2,1), grown after reselecting (2,2), spend the last two of the 4 roots,
        // so (3,2) is refused for the budget and nothing blinks.
        Do("click 1 0", "click 2 2", "click 2 1", "click 3 2");
        Assert.NotNull(Get<CuadradoRaices>("Tile 2,1").m_Parent);
        Assert.Null(Get<CuadradoRaices>("Tile 3,2").m_Parent);
        Assert.Equal("0", RootsLeft);
        Assert.Empty(Blinks());
    }

    [Fact]
    public void ClickingARootedTileSelectsIt()
    {
        Playing("click 3 2");
        int before = Engine.log.Count;
        // A tile that already has a root is selected instead of grown, and (3,2) drops out of the
        // offers because it is now rooted.
        Do("click 2 2");
        Assert.Equal(Get<CuadradoRaices>("Tile 2,2"), Manager.Instance.lastRootSelected);
        Assert.Equal(2, Find("LevelController").transform.position.x);
        Assert.Equal(new[] { "(1, 2, 0)", "(2, 1, 0)" }, Blinks());
        Assert.Contains("sound event:/Root/Root_select", Since(before));
    }

    [Fact]
    public void RightClickRemovesABranchWithItsSupplyButNotTheRootAtThePlant()
    {
        Playing(ToRed);
        Assert.True(Plant.needsSatisfied);
        Do("rclick 2 2");
        Assert.NotNull(Get<CuadradoRaices>("Tile 2,2").m_Parent);
        // Removing (3,2) also takes (4,2) beyond it and unhooks SupplyRed, and the 0.2 s wait
        // comes before the checks. The budget returns to 4, the same as with no moves, and the
        // selection and offers return to their state after the intro.
        Do("rclick 3 2", "wait 0.2");
        Assert.Null(Get<CuadradoRaices>("Tile 3,2").m_Parent);
        Assert.Null(Get<CuadradoRaices>("Tile 4,2").m_Parent);
        Assert.Null(Get<Supply>("SupplyRed").m_Parent);
        Assert.Equal("4", RootsLeft);
        Assert.Equal(Get<CuadradoRaices>("Tile 2,2"), Manager.Instance.lastRootSelected);
        Assert.Equal(new[] { "(1, 2, 0)", "(2, 1, 0)", "(3, 2, 0)" }, Blinks());
        // Losing red sets its count back to 0, so the plant's needs are unmet again.
        Assert.Equal(0, Plant.ConnectedToMe[0].qtty);
        Assert.False(Plant.needsSatisfied);
        Assert.True(Logged("sound event:/Root/Root_delete"));
    }

    [Fact]
    public void ClickingANeededSupplyConnectsItWithItsParticles()
    {
        Playing("click 3 2", "click 4 2");
        int before = Engine.log.Count;
        Do("click 4 1");
        Supply red = Get<Supply>("SupplyRed");
        Assert.Equal(Get<CuadradoRaices>("Tile 4,2"), red.m_Parent);
        Assert.Contains("sound event:/Plant/Plant_connected", Since(before));
        ParticleSystem particles = red.RootConnected_particlesystem;
        Assert.True(particles.isPlaying);
        // The particles are turned 90 degrees about z, and their start gradient's second key
        // carries the supply's red at alpha 0.5.
        Assert.Equal(90, particles.transform.eulerAngles.z);
        Assert.Equal(new Color(1, 0, 0), particles.main.startColor.gradient.colorKeys[1].color);
        Assert.Equal(0.5f, particles.main.startColor.gradient.alphaKeys[1].alpha);
        Assert.Equal(1, Plant.ConnectedToMe[0].qtty);
    }

    [Fact]
    public void ASupplyOfAColourThePlantDoesNotNeedStaysApart()
    {
        // Only (2,1) costs a root, bringing the budget to 3; the click on (2,0) leaves SupplyBlue
        // apart while the plant is at level 1.
        Playing("click 2 1", "click 2 0");
        Assert.Null(Get<Supply>("SupplyBlue").m_Parent);
        Assert.Equal("3", RootsLeft);
    }

    [Fact]
    public void NutrientsFollowTheRootsAndGrowThePlant()
    {
        Playing(ToRed);
        Assert.Equal(1, Plant.m_Lvl);
        Do("wait 1.5");
        // 1.5 s after red is linked, the nutrient sits on row 2 about halfway between tiles (3,2)
        // and (4,2).
        Vector3 nutrient = Find("Nutrient(Clone)").transform.position;
        Assert.InRange(nutrient.x, 3.4f, 3.6f);
        Assert.Equal(2, nutrient.y, 1);
        Do("wait 2");
        Assert.Equal(2, Plant.ActualNeeds.alimentHave);
        // With 2 held, the bar's height is 2.6 times 2/3, about 1.733.
        Assert.Equal(2.6f * 2 / 3, Find("Bar").transform.localScale.y, 3);
        // The waits of 1.5, 2 and 3.5 s add up to 7 s, the same time AtLevelTwo waits after the
        // same moves.
        Do("wait 3.5");
        Assert.Equal(2, Plant.m_Lvl);
        Assert.Equal(10, Get<LevelController>("LevelController").maxRoot);
        Assert.True(Logged("sound event:/Plant/Plant_levelUpgrade"));
        // Level 2 adds a second need that is still at 0, so needsSatisfied is false again.
        Assert.Equal(new[] { 1, 0 }, Plant.ConnectedToMe.Select(c => c.qtty));
        Assert.False(Plant.needsSatisfied);
    }

    [Fact]
    public void BallsShowTheColoursThePlantNeedsNow()
    {
        Playing();
        Assert.Equal(new[] { true, false, false }, new[] { "Ball0", "Ball1", "Ball2" }.Select(b => Find(b).activeSelf));
        Assert.Equal(new Color(1, 0, 0), Get<SpriteRenderer>("Ball0").color);
        AtLevelTwo();
        Assert.True(Find("Ball1").activeSelf);
        Assert.Equal(new Color(0, 0, 1), Get<SpriteRenderer>("Ball1").color);
        // Cutting the third level's needs to one red unit means level 3 shows a single ball, so
        // once (2,0) is linked and 6 s pass, Ball1 must hide.
        Plant.ThirdLevelNeeds.myColors = new[] { new FlowerColors { color = new Color(1, 0, 0), qtty = 1 } };
        Do("click 2 0", "wait 6");
        Assert.Equal(3, Plant.m_Lvl);
        Assert.False(Find("Ball1").activeSelf);
    }

    [Fact]
    public void APlantWithUnmetNeedsDiesAndTheLevelIsLost()
    {
        AtLevelTwo();
        // 3 s past level 2 with the second need unmet, the level is lost.
        Do("wait 3");
        Assert.True(Manager.Instance.lost);
        Assert.False(Find("HUD").activeSelf);
        Assert.False(Get<SpriteRenderer>("LevelController").enabled);
        Assert.True(Find("LosePanel").activeSelf);
        Assert.Equal(2, Find("DeathCamera").transform.position.x);
        Assert.True(Logged("sound event:/Plant/Plant_die"));
        Assert.True(Logged("event event:/Music/Level stop"));
        // After the loss, a click on (2,0) no longer links SupplyBlue, and the camera states run
        // DeathCam, BackCam and then WinLoseCam.
        Do("wait 8", "click 2 0");
        Assert.True(Line("CamStates animator: DeathCam") < Line("CamStates animator: BackCam"));
        Assert.True(Line("CamStates animator: BackCam") < Line("CamStates animator: WinLoseCam"));
        Assert.Null(Get<Supply>("SupplyBlue").m_Parent);
    }

    [Fact]
    public void APlantFilledAtLevelThreeWinsTheLevel()
    {
        AtLevelTwo();
        Do("click 2 0", "wait 20");
        Assert.Equal(4, Plant.m_Lvl);
        Assert.True(Manager.Instance.win);
        Assert.True(Find("WinPanel").activeSelf);
        Assert.False(Get<SpriteRenderer>("LevelController").enabled);
        Assert.True(Logged("sound event:/Plant/Plant_levelWin"));
        Assert.True(Logged("event event:/Music/Level stop"));
        Assert.True(Line("CamStates animator: BackCam") < Line("CamStates animator: WinLoseCam"));
    }

    [Fact]
    public void TheLevelIsWonOnlyWhenEveryPlantHasWon()
    {
        Playing();
        Manager.Instance.SetWin();
        Assert.False(Manager.Instance.win);
        Plant.thisPlantWin = true;
        Manager.Instance.SetWin();
        Assert.True(Manager.Instance.win);
    }

    [Fact]
    public void CamerasMoveZoomAndPanWithinTheirLimitsOnlyWhilePlaying()
    {
        // D held during the intro leaves x at 2. After the intro, 0.5 s of D moves x by 1.5 to
        // 3.5, a rate of 3 units per second, and the virtual camera follows.
        Start("Lvl2 1", "hold D 1");
        Transform main = Find("MainCamera").transform, virtualCamera = Find("VirtualCamera").transform;
        Assert.Equal(2, main.position.x);
        Do("wait 3.1", "hold D 0.5");
        Assert.Equal(3.5f, main.position.x, 3);
        Assert.Equal(3.5f, virtualCamera.position.x, 3);
        // Two seconds of W and one scroll step end with y and both fields of view at 3.
        Do("hold W 2", "scroll 1");
        Assert.Equal(3, main.position.y);
        Assert.Equal(3, virtualCamera.position.y);
        Assert.Equal(3, Get<Camera>("MainCamera").fieldOfView);
        Assert.Equal(3, Get<Cinemachine.CinemachineVirtualCamera>("VirtualCamera").m_Lens.FieldOfView);
        Do("pan 10 0");
        Assert.Equal(2, main.position.x, 3);
        Assert.Equal(2, virtualCamera.position.x, 3);
    }

    [Fact]
    public void CameraShortcutsMoveTheCameraAndLeaveTheLevel()
    {
        // After B, WinPanel is still hidden at 4.9 s, and after 5.1 s plus F it shows with
        // MainMenuCam.
        Playing("key B");
        Assert.Equal("BackCam", Get<Animator>("CamStates").state);
        Do("wait 4.9");
        Assert.False(Find("WinPanel").activeSelf);
        Do("wait 0.2", "key F");
        Assert.True(Find("WinPanel").activeSelf);
        Assert.Equal("MainMenuCam", Get<Animator>("CamStates").state);
        // The exit logs OutLevelCam and loads MainMenu between 2.9 and 3.1 s after the button.
        Do("button CamStates p_NextLevel MainMenu", "wait 2.9");
        Assert.True(Logged("CamStates animator: OutLevelCam"));
        Assert.False(Logged("scene MainMenu"));
        Do("wait 0.2");
        Assert.True(Logged("scene MainMenu"));
    }

    [Theory]
    [InlineData("CamStates p_RetryLevel", "Lvl2 1")]
    [InlineData("CamStates p_MainMenu", "MainMenu")]
    [InlineData("PauseMenu p_RetryGame", "Lvl2 1")]
    [InlineData("PauseMenu p_MainMenu", "MainMenu")]
    [InlineData("GameOptionsButtons p_Retry", "Lvl2 1")]
    [InlineData("GameOptionsButtons p_MainMenu", "MainMenu")]
    [InlineData("LevelController p_Win", "MainMenu")]
    [InlineData("LevelController p_NextLevel MainMenu", "MainMenu")]
    [InlineData("LevelController p_Retry", "Lvl2 1")]
    [InlineData("LevelController p_ToMenu", "MainMenu")]
    public void LevelExitsChangeSceneThroughTheTransition(string button, string scene)
    {
        Playing();
        int before = Engine.log.Count;
        // Every exit must load its scene between 1.4 and 1.6 s after the press, so changing the
        // transition's timing breaks all cases at once.
        Do("button " + button, "wait 1.4");
        Assert.DoesNotContain("scene " + scene, Since(before));
        Do("wait 0.2");
        Assert.Contains("scene " + scene, Since(before));
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        // Escape stops time and shows the pause panel, and a second Escape given straight after
        // leaves time stopped.
        Playing("key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("PausePanel").activeSelf);
        Do("key Escape");
        Assert.Equal(0, Time.timeScale);
        // The sequence ends with timeScale back at 1 and isGamePaused cleared, and the two sound
        // buttons log their events.
        Do("wait 0.1", "key Escape", "button PauseMenu p_MainMenu", "button PauseMenu ButtonSelectSound", "button PauseMenu ButtonPressSound");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Get<PauseMenu>("PauseMenu").isGamePaused);
        Assert.True(Logged("sound event:/UI/Button_select"));
        Assert.True(Logged("sound event:/UI/Button_press"));
    }

    [Fact]
    public void GameOptionsToggleTheirButtonsAndMuteTheMasterBus()
    {
        Playing("button GameOptionsButtons p_ShowOptionButtons");
        string[] buttons = { "RetryButton", "MainMenuButton", "VolumeButton" };
        Assert.All(buttons, b => Assert.True(Find(b).activeSelf));
        Do("button GameOptionsButtons p_ShowOptionButtons");
        Assert.All(buttons, b => Assert.False(Find(b).activeSelf));
        Do("button GameOptionsButtons p_ShowOptionButtons", "button GameOptionsButtons p_CloseMenu");
        Assert.All(buttons, b => Assert.False(Find(b).activeSelf));
        // Muting sets both mute and paused on the master bus bus:/ and swaps the icon, and a
        // second press unmutes and restores the icon.
        Do("button GameOptionsButtons p_MuteUnmute");
        Assert.True(Logged("bus bus:/ mute True"));
        Assert.True(Logged("bus bus:/ paused True"));
        Assert.Equal("muteIcon", Get<UnityEngine.UI.Image>("VolumeButton").sprite.name);
        Do("button GameOptionsButtons p_MuteUnmute");
        Assert.True(Logged("bus bus:/ mute False"));
        Assert.Equal("soundIcon", Get<UnityEngine.UI.Image>("VolumeButton").sprite.name);
    }

    [Fact]
    public void SpeedUpScalesTimeAndResetPutsItBack()
    {
        // One second of waiting advances Time.time by 5, which is the scale SpeedUpTime sets.
        Playing("button TimeScaleMod SpeedUpTime");
        float start = Time.time;
        Do("wait 1");
        Assert.Equal(start + 5, Time.time, 2);
        Do("button TimeScaleMod ResetTimeScale");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheTransitionManagerLivesOnAndLoadsByNameIndexOrTheSameScene()
    {
        Start("MainMenu");
        TransitionManager first = Get<TransitionManager>("TransitionManager");
        // The end trigger fires between 0.4 and 0.6 s after ChangeScene, and the scene loads by
        // 1.6 s, leaving one TransitionManager, which is the first one.
        Do("button TransitionManager ChangeScene Lvl2 1", "wait 0.4");
        Assert.False(Logged("TransitionManager animator trigger: end"));
        Do("wait 0.2");
        Assert.True(Logged("TransitionManager animator trigger: end"));
        Do("wait 1");
        Assert.True(Logged("scene Lvl2 1"));
        Assert.Single(Engine.Objects, g => g.name == "TransitionManager");
        Assert.Equal(first, TransitionManager.instance);
        // Index 0 and ResetScene each load MainMenu again, which with the load from Start makes 3.
        Do("button TransitionManager ChangeScene 0", "wait 1.6", "button TransitionManager ResetScene", "wait 1.6");
        Assert.Equal(3, Engine.log.Count(l => l == "scene MainMenu"));
    }

    [Fact]
    public void ClickingThePlantMakesItTheCurrentPlant()
    {
        Playing("click 2 3");
        Assert.Equal(Plant, Manager.Instance.m_actualPlant);
    }
}
