// The example's two scenes, built in code as the engine's editor would lay them out, with every
// object and field that their scripts use. Missing art is a blank placeholder sprite named after
// its field.
using System.Linq;
using System.Reflection;
using Cinemachine;
using FMODUnity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    static readonly Color Red = new Color(1, 0, 0), Green = new Color(0, 1, 0), Blue = new Color(0, 0, 1);

    /// <summary>The level "Lvl2 1": x right, y up, one tile per unit.</summary>
    public static void Level()
    {
        GameObject blink = Engine.Prefab("TileBlink");
        Add<SpriteRenderer>(blink);
        GameObject nutrient = Engine.Prefab("Nutrient");
        nutrient.tag = "Nutrient";
        Add<SpriteRenderer>(nutrient);
        Add<BoxCollider2D>(nutrient).size = new Vector2(0.2f, 0.2f);
        Add<AlimentController>(nutrient).speed = 1;

        GameObject mainCamera = Make("MainCamera", 2, 1.5f, tag: "MainCamera");
        mainCamera.transform.position = new Vector3(2, 1.5f, -10);
        Add<Camera>(mainCamera).fieldOfView = 4;
        GameObject virtualCamera = Make("VirtualCamera", 2, 1.5f);
        Add<CinemachineVirtualCamera>(virtualCamera).m_Lens.FieldOfView = 4;
        foreach (Component control in new Component[] { Add<CameraController>(mainCamera), Add<CameraControllerCinemachine>(virtualCamera) })
        {
            Set(control, "minStartX", 0f);
            Set(control, "maxStartX", 4f);
            Set(control, "minStartY", 0f);
            Set(control, "maxStartY", 3f);
            Set(control, "panSpeed", 0.05f);
        }

        GameObject winPanel = Make("WinPanel", active: false);
        GameObject camStates = Make("CamStates");
        Animator cameraAnimator = Add<Animator>(camStates);
        Add<CinemachineStateDrivenCamera>(camStates);
        CamPosController camPos = Add<CamPosController>(camStates);
        camPos.cameraAnimator = cameraAnimator;
        camPos.winPanel = winPanel;

        GameObject hud = Make("HUD");
        GameObject level = Make("LevelController", 2, 2, tag: "LevelController");
        Add<SpriteRenderer>(level).enabled = false;
        LevelController controller = Add<LevelController>(level);
        controller.numRootText = Add<TextMeshProUGUI>(Make("RootsText", parent: hud));
        controller.maxRoot = 5;
        controller.nextScene = "MainMenu";
        controller.cameraAnimator = cameraAnimator;
        controller.hudElements = new[] { hud };
        controller.winPanel = winPanel;
        controller.losePanel = Make("LosePanel", active: false);
        controller.deathCamera = Make("DeathCamera", 0, 1.5f);
        Add<Selector>(level).tileBlink = blink;

        GameObject plantObject = Make("Plant", 2, 3, tag: "Plant");
        Add<SpriteRenderer>(plantObject);
        Add<BoxCollider2D>(plantObject);
        PlantsController plant = Add<PlantsController>(plantObject);
        plant.myColorDallevikEsteSi = new Color(0.55f, 0.35f, 0.2f);
        plant.FirstLevelNeeds = Needs(3, 1, Red);
        plant.SecondLevelNeeds = Needs(4, 0, Red, Blue);
        plant.ThirdLevelNeeds = Needs(6, 0, Red, Blue);
        plant.LifeLoss = 1;
        plant.PlantLevelUpgrade_particles = Particles("LevelUpParticles", plantObject);
        plant.PlantWin_particles = Particles("WinParticles", plantObject);
        GameObject sliderObject = Make("Slider", 2.8f, 3, plantObject);
        plant.slider = Add<sliderControl>(sliderObject);
        plant.slider.Outliner = Add<SpriteRenderer>(sliderObject);
        GameObject bar = Make("Bar", 2.8f, 3, sliderObject);
        Add<SpriteRenderer>(bar);
        plant.slider.slider = bar.transform;
        plant.slider.normalColor = Green;
        plant.slider.downColor = Red;

        foreach ((int x, int y) in new[] { (1, 2), (2, 2), (3, 2), (4, 2), (0, 1), (1, 1), (2, 1), (3, 1), (1, 0), (3, 0) })
        {
            GameObject tile = Cell("Tile " + x + "," + y, x, y, "Untagged");
            Add<TailRootManeger>(tile);
            CuadradoRaices root = Add<CuadradoRaices>(tile);
            root.entries = Entries(tile);
            root.RootPlaced_particles = Particles("RootPlaced", tile);
        }
        foreach ((int x, int y) in new[] { (0, 2), (-1, 1), (0, 0) })
        {
            Add<Nodo>(Cell("Rock", x, y, "Rock"));
        }
        foreach ((string name, int x, int y, Color color) in new[] { ("SupplyRed", 4, 1, Red), ("SupplyBlue", 2, 0, Blue), ("SupplyGreen", 4, 0, Green) })
        {
            GameObject cell = Cell(name, x, y, "supply");
            Add<TailSupplyManager>(cell);
            Supply supply = Add<Supply>(cell);
            supply.colorThisSupply = color;
            supply.perfabNutrient = nutrient;
            supply.entries = Entries(cell);
            supply.supplyRenderer = Add<SpriteRenderer>(Make("Color", x, y, cell));
            supply.RootConnected_particlesystem = Particles("Connected", cell);
            Add<ChangeParticleColour>(supply.RootConnected_particlesystem.gameObject);
        }

        GameObject pause = Make("PauseMenu");
        Add<PauseMenu>(pause).pauseMenuPanel = Make("PausePanel", parent: pause);
        GameObject options = Make("GameOptionsButtons");
        GameOptionsButtons buttons = Add<GameOptionsButtons>(options);
        buttons.retryButton = Make("RetryButton", parent: options);
        buttons.mainMenuButton = Make("MainMenuButton", parent: options);
        buttons.volumeButton = Add<Image>(Make("VolumeButton", parent: options));
        Add<TimeScaleMod>(Make("TimeScaleMod"));
        GameObject balls = Make("BallColorController");
        BallColorController ballColors = Add<BallColorController>(balls);
        ballColors.plantController = plant;
        ballColors.ballColor = Enumerable.Range(0, 3).Select(i => Add<SpriteRenderer>(Make("Ball" + i, i, 4, balls)).gameObject).ToArray();
        Add<StudioEventEmitter>(Make("Music")).EventReference = new EventReference { Path = "event:/Music/Level" };
        Transition();
    }

    /// <summary>The main menu "MainMenu".</summary>
    public static void Menu()
    {
        Engine.SetScreen(1920, 1080, new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1920, height = 1080 }, new Resolution { width = 1920, height = 1080 });
        GameObject mainCamera = Make("MainCamera", tag: "MainCamera");
        Add<Camera>(mainCamera);
        GameObject menuObject = Make("MainMenu");
        MainMenu menu = Add<MainMenu>(menuObject);
        menu.cameraAnimator = Add<Animator>(mainCamera);
        menu.mainMenuMusic_unityRef = new EventReference { Path = "event:/Music/MainMenu" };
        Add<LevelsMenu>(Make("Levels", parent: menuObject));
        GameObject options = Make("Options");
        Add<OptionsMenu>(options).resolutionDropdown = Add<TMP_Dropdown>(Make("ResolutionDropdown", parent: options));
        Add<SoundController>(options);
        Transition();

        GameObject playButton = Make("PlayButton");
        Add<PlayButton>(playButton).imageRef = Add<Image>(playButton);
        GameObject link = Make("InternetLink", 6, -3);
        Add<BoxCollider2D>(link);
        Add<InternetLink>(link).URL = "https://example.com/";
        BackgroundBounce bounce = Add<BackgroundBounce>(Make("Background"));
        bounce.bgImages = Enumerable.Range(1, 2).Select(i => Make("Layer" + i)).ToList();
        bounce.bgSpeeds = new[] { 0.5f, 1f }.ToList();
        GameObject skyObject = Make("Sky");
        SkyMoving sky = Add<SkyMoving>(skyObject);
        for (int i = 1; i <= 7; i++)
        {
            Set(sky, "sky" + i, Make("Sky" + i, parent: skyObject));
        }
        sky.speed = 2;
        sky.distance = 4;
        sky.y = 3;
        sky.initPos = Make("SkyStart", 16, 3).transform;
        sky.endPos = Make("SkyEnd", -12, 3).transform;
        Add<SkyboxController>(Make("Skybox"));
        GameObject canvas = Make("Canvas");
        Add<Canvas>(canvas);
        Add<SetCameraCanvas>(canvas);
        Add<DisableGOByPlatform>(Make("QuitButton", parent: canvas)).disableFor = new[] { RuntimePlatform.WebGLPlayer };
        DropdownSample sample = Add<DropdownSample>(Make("DropdownSample"));
        Set(sample, "text", Add<TextMeshProUGUI>(Make("SampleText")));
        Set(sample, "dropdownWithoutPlaceholder", Add<TMP_Dropdown>(Make("Dropdown")));
        TMP_Dropdown withPlaceholder = Add<TMP_Dropdown>(Make("PlaceholderDropdown"));
        withPlaceholder.value = -1;
        Set(sample, "dropdownWithPlaceholder", withPlaceholder);
    }

    static void Transition()
    {
        GameObject transition = Make("TransitionManager");
        TransitionManager manager = Add<TransitionManager>(transition);
        manager.transitionAnimator = Add<Animator>(transition);
        manager.beforeTransitionWaitTime = 0.5f;
        manager.afterTransitionWaitTime = 1;
    }

    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y);
        g.transform.parent = parent?.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>Adds the component, with a blank placeholder for each sprite it shows.</summary>
    static T Add<T>(GameObject g) where T : Component, new()
    {
        T c = g.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            if (f.FieldType == typeof(Sprite))
            {
                f.SetValue(c, new Sprite { name = f.Name });
            }
            else if (f.FieldType == typeof(Sprite[]))
            {
                f.SetValue(c, Enumerable.Range(0, 4).Select(i => new Sprite { name = f.Name + i }).ToArray());
            }
        }
        return c;
    }

    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>A grid cell with its renderer, mask and collider.</summary>
    static GameObject Cell(string name, int x, int y, string tag)
    {
        GameObject g = Make(name, x, y, tag: tag);
        Add<SpriteRenderer>(g);
        Add<SpriteMask>(g);
        Add<BoxCollider2D>(g);
        return g;
    }

    /// <summary>The four entries at the cell's edges: 0 up, 1 left, 2 down, 3 right.</summary>
    static Transform[] Entries(GameObject cell)
    {
        Vector3 p = cell.transform.position;
        return new[] { (0f, 0.5f), (-0.5f, 0f), (0f, -0.5f), (0.5f, 0f) }
            .Select((d, i) => Make("Entry" + i, p.x + d.Item1, p.y + d.Item2, cell).transform).ToArray();
    }

    static ParticleSystem Particles(string name, GameObject parent) =>
        Add<ParticleSystem>(Make(name, parent.transform.position.x, parent.transform.position.y, parent));

    static FlowerNeeds Needs(float need, float have, params Color[] colors) => new FlowerNeeds
    {
        alimentNeed = need,
        alimentHave = have,
        myColors = colors.Select(c => new FlowerColors { color = c, qtty = 1 }).ToArray()
    };
}
