/*
 * Builds each scene of the example in code and registers the builders with the engine by name and
 * build index: Menu 0, Level1 1, Level2 2, LoadingScene 3, Wheel 4. A builder only creates objects
 * and fills script fields; the engine wakes the scripts after the builder returns, so Awake
 * already sees every reference set here. The ground is made in Register, outside any builder, so
 * it stays out of every scene's object list, outlives loads and is handed to both levels'
 * GroundManager as its groundPrefab. Make and the other small helpers set a name, position, tag,
 * layer, colliders or a UI component.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as Unity's scene files would hold them, with blank placeholder art and
/// plain placeholder words.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Desk items sit on layer 8; RightTarget gets it as the bit mask 1 &lt;&lt; 8, which is 256.
    /// </summary>
    public const int TouchLayer = 8;
    const int GirlLayer = 9;

    /// <summary>
    /// This must run before the first load, because LoadPending looks only among the scenes added
    /// here and throws when none matches.
    /// </summary>
    public static void Register()
    {
        // Made outside any scene builder, the ground is an asset: a solid box and a trigger reaching a little above it.
        GameObject groundPrefab = new GameObject("Ground");
        // The solid box spans y -1 to 0, so its top lies at the object's origin; the trigger spans
        // y -1 to 0.2, reaching 0.2 above that top.
        Box(groundPrefab, new Vector3(3, 1, 3), new Vector3(0, -0.5f, 0));
        Box(groundPrefab, new Vector3(3, 1.2f, 3), new Vector3(0, -0.4f, 0), true);
        groundPrefab.AddComponent<Ground>();

        Engine.AddScene("Menu", 0, BuildMenu);
        Engine.AddScene("Level1", 1, () => BuildLevel(1, groundPrefab));
        Engine.AddScene("Level2", 2, () => BuildLevel(2, groundPrefab));
        Engine.AddScene("LoadingScene", 3, BuildLoading);
        Engine.AddScene("Wheel", 4, BuildWheel);
    }

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged", int layer = 0)
    {
        GameObject o = new GameObject(name) { tag = tag, layer = layer };
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    /// <summary>
    /// Wake and the update loop both skip an inactive object, so its scripts get no Awake until
    /// something activates it.
    /// </summary>
    static GameObject Hidden(string name)
    {
        GameObject o = Make(name);
        o.SetActive(false);
        return o;
    }

    static void Box(GameObject o, Vector3 size, Vector3 center = default, bool trigger = false)
    {
        BoxCollider box = o.AddComponent<BoxCollider>();
        box.size = size;
        box.center = center;
        box.isTrigger = trigger;
    }

    static Button MakeButton(string name, Action onClick)
    {
        Button button = Make(name).AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    static Text MakeText(string name)
    {
        return Make(name).AddComponent<Text>();
    }

    static Slider MakeSlider(string name)
    {
        return Make(name).AddComponent<Slider>();
    }

    static void BuildMenu()
    {
        Menu menu = Make("Menu").AddComponent<Menu>();
        // x 960 is the middle of the 1920-wide screen; y 2000 and -2000 lie well above and below
        // the 1080-high screen.
        menu.levelsPanel = Make("LevelsPanel", 960, 2000);
        menu.optionsPanel = Make("OptionsPanel", 960, -2000);
        MakeButton("Levels", menu.LevelsPanelClick);
        MakeButton("Options", menu.OptionsPanelClick);
        MakeButton("Quit", menu.QuitButton);
        menu.levelButtons = new[] { MakeButton("Level1", () => menu.SelectLevel(1)), MakeButton("Level2", () => menu.SelectLevel(2)) };
    }

    static void BuildLoading()
    {
        LoadingCanvas canvas = Make("LoadingCanvas").AddComponent<LoadingCanvas>();
        canvas.strings = new[] { "Challenge of level 1", "Challenge of level 2" };
        canvas.icons = new[] { Make("Icon1"), Make("Icon2") };
        canvas.challengeText = MakeText("ChallengeText");
        canvas.progressSlider = MakeSlider("ProgressSlider");
    }

    static void BuildWheel()
    {
        GameObject wheel = Make("Wheel");
        wheel.AddComponent<Rigidbody>().useGravity = false;
        MeshRenderer renderer = wheel.AddComponent<MeshRenderer>();
        renderer.material = new Material { name = "WheelMotion" };
        ExampleWheelController controller = wheel.AddComponent<ExampleWheelController>();
        controller.acceleration = 0.5f;
        controller.motionVectorRenderer = renderer;
    }

    /// <summary>
    /// The room: a table (top at y 5, z from -42 to -33) with the desk items on the touch layer, seen by the
    /// main camera; the jump game's platforms start at x 100.
    /// </summary>
    static void BuildLevel(int level, GameObject groundPrefab)
    {
        // Euler(35, 0, 0) turns forward to about (0, -0.57, 0.82). From y 12 that ray drops the 7
        // units to the tabletop after about 10 units of z, at z -37, the table's middle.
        GameObject mainCamera = Make("Main Camera", 0, 12, -47, "MainCamera");
        mainCamera.transform.rotation = Quaternion.Euler(35, 0, 0);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<Animator>();
        mainCamera.AddComponent<MainCam>();

        // The box is centred on its object, so the table spans x -10 to 10 and y 0 to 5.
        Box(Make("Table", 0, 2.5f, -37.5f, "Table", TouchLayer), new Vector3(20, 5, 9));
        // A thin trigger, 100 by 100, at z 0 on the touch layer; deactivating it during the build
        // prints no log line.
        GameObject dragPlane = Make("DragPlane", 0, 0, 0, "Table", TouchLayer);
        Box(dragPlane, new Vector3(100, 100, 0.01f), default, true);
        dragPlane.SetActive(false);
        Make("KeyBoard", 0, 5, -41, "KeyBoard");
        Make("LeftHand", -3, 6, -42).AddComponent<LeftTarget>();
        RightTarget rightHand = Make("RightHand", 3, 6, -42).AddComponent<RightTarget>();
        rightHand.touchLayer = 1 << TouchLayer;
        rightHand.targetObjectPlane = dragPlane;

        // The mini cam, lamp, phone and mic have unit boxes centred at y 5.5, so each spans y 5 to
        // 6 and rests on the tabletop.
        GameObject miniCam = Make("MiniCam", 0, 5.5f, -35, "MiniCam", TouchLayer);
        Box(miniCam, new Vector3(1, 1, 1));
        miniCam.AddComponent<Rigidbody>();
        miniCam.AddComponent<MiniCam>().noCamIcon = Hidden("NoCamIcon");

        GameObject cat = Make("Cat", 0, 5, -37, "Untagged", TouchLayer);
        // The cat's origin is on the tabletop; its solid box spans y 5 to 6 and its trigger y 4.9
        // to 6.1, a margin of 0.1 all round.
        Box(cat, new Vector3(1, 1, 1), new Vector3(0, 0.5f, 0));
        Box(cat, new Vector3(1.2f, 1.2f, 1.2f), new Vector3(0, 0.5f, 0), true);
        cat.AddComponent<Rigidbody>();
        cat.AddComponent<AudioSource>();
        cat.AddComponent<Cat>();

        GameObject lamp = Make("Lamp", -6, 5.5f, -38, "Untagged", TouchLayer);
        Box(lamp, new Vector3(1, 1, 1));
        lamp.AddComponent<MeshRenderer>();
        lamp.AddComponent<AudioSource>();
        Lamp lampScript = lamp.AddComponent<Lamp>();
        lampScript.lightMaterial = new Material { name = "LampLight" };
        lampScript.darkMaterial = new Material { name = "LampDark" };

        GameObject phoneObject = Make("Phone", 6, 5.5f, -38, "Untagged", TouchLayer);
        Box(phoneObject, new Vector3(1, 1, 1));
        Phone phone = phoneObject.AddComponent<Phone>();
        phone.callingAudio = phoneObject.AddComponent<AudioSource>();
        phone.talkingAudio = Make("PhoneVoice").AddComponent<AudioSource>();
        phone.screen = Make("PhoneScreen");
        phone.screen.AddComponent<SpriteRenderer>();
        phone.textures = new[] { new Sprite { name = "Idle" }, new Sprite { name = "Calling" }, new Sprite { name = "Talking" } };

        GameObject mic = Make("Mic", 0, 5.5f, -40, "Untagged", TouchLayer);
        Box(mic, new Vector3(1, 1, 1));
        mic.AddComponent<Mic>().noMicIcon = Hidden("NoMicIcon");

        // The jump game sits at x 100, away from the room; the player's box spans y 0 to 1, and
        // GroundManager starts at the same point.
        GameObject player = Make("Player", 100, 0, 0, "Player");
        Box(player, new Vector3(1, 1, 1), new Vector3(0, 0.5f, 0));
        player.AddComponent<Rigidbody>();
        JumpMan jumpMan = player.AddComponent<JumpMan>();
        jumpMan.readyAudio = player.AddComponent<AudioSource>();
        jumpMan.getScoreAudio = Make("ScoreSound").AddComponent<AudioSource>();
        Make("GroundManager", 100, 0, 0, "GroundManager").AddComponent<GroundManager>().groundPrefab = groundPrefab;
        Make("JumpGameCam", 95, 8, -10, "JumpGameCam").AddComponent<JumpGameCam>();
        Make("JumpGameManager").AddComponent<JumpGameManager>().scoreText = MakeText("ViewerText");

        Sliders sliders = Make("Sliders").AddComponent<Sliders>();
        sliders.incomeSlider = MakeSlider("IncomeSlider");
        sliders.timeSlider = MakeSlider("TimeSlider");
        sliders.showFaceSlider = MakeSlider("FaceSlider");
        // Level1 targets 1000 and Level2 targets 2000.
        sliders.targetIncome = 1000 * level;
        sliders.getIncomeText = MakeText("TipText");
        // Status lists a Text only while it is enabled, so the tip stays out of its report until a
        // script enables it.
        sliders.getIncomeText.enabled = false;

        GameObject manager = Make("GameManager");
        AudioSource music = manager.AddComponent<AudioSource>();
        // Play runs during the build, so its trace line is printed before the scene loaded line.
        music.Play();
        GameManager game = manager.AddComponent<GameManager>();
        game.levelIndex = level + 1;
        game.gameOverPanel = Make("GameOverPanel", 960, -2000);
        game.gameCompletedPanel = Make("CompletedPanel", 960, 2000);
        game.theCat = cat;
        game.foodMan = Hidden("FoodMan");
        game.foodMan.AddComponent<Animator>();
        game.foodMan.AddComponent<Food>();
        game.face = Hidden("Face");
        game.showFaceTexture = Hidden("ShowFaceTexture");
        game.lowScoreTexture = Hidden("LowScoreTexture");
        game.foodComeTexture = Hidden("FoodComeTexture");
        game.noLightTexture = Hidden("NoLightTexture");
        game.theGirl = Make("Girl", 0, 0, 0, "Untagged", GirlLayer);
        MakeButton("Retry", game.RetryButton);
        MakeButton("Next", game.NextLevel);
        MakeButton("Menu", game.BackToMenu);
        MakeButton("Quit", game.QuitButton);
        MakeButton("FDown", game.FButtonDown);
        MakeButton("FUp", game.FButtonUp);
    }
}
