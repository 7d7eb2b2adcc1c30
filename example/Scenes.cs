// The scenes, built in code as the Unity editor would lay them out: the objects, tags and names that the
// scripts look for, each script on its object with its public fields wired.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The order is the build index: Engine.Start loads index 0, and Application.LoadLevel(int) and
    /// Show look names up by it.
    /// </summary>
    public static readonly string[] Names = { "UIMainMenu", "UILevelSelection", "Level1", "Level2", "Level3", "Level4", "Level5" };

    /// <summary>
    /// Called by Engine after it has cleared the old objects. Every name other than the two menus
    /// builds the same level, so Level1 to Level5 are laid out alike.
    /// </summary>
    public static void Build(string name)
    {
        if (name == "UIMainMenu") MainMenu();
        else if (name == "UILevelSelection") LevelSelection();
        else Level();
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged", Vector3 at = default)
    {
        var o = new GameObject(name) { tag = tag };
        // The parent is set before localPosition, so at is an offset from the parent. A null
        // parent leaves a root object.
        o.transform.parent = parent?.transform;
        o.transform.localPosition = at;
        o.SetActive(active);
        return o;
    }

    static Text TextObj(string name, GameObject parent = null, bool active = true, string text = "")
    {
        var component = Obj(name, parent, active).AddComponent<Text>();
        component.text = text;
        return component;
    }

    /// <summary>
    /// The siren lights start inactive.
    /// </summary>
    static GameObject SirenLight(string name, GameObject parent = null)
    {
        var o = Obj(name, parent, false);
        o.AddComponent<Light>();
        return o;
    }

    static void MainMenu()
    {
        // The menu music source is handed to UIMainMenu as audio1.
        var music = Obj("MenuMusic").AddComponent<AudioSource>();
        var menu = Obj("UIMainMenu").AddComponent<UIMainMenu>();
        menu.gamePanel = Obj("GamePanel");
        menu.exitPanel = Obj("ExitPanel", active: false);
        menu.soundImg = Obj("SoundImg");
        menu.audio1 = music;
        Obj("AudioListner").AddComponent<AudioListnerController>();

        // The chase behind the menu: the black car waits behind the wall until it reaches the zone.
        var car = Obj("CarBlack", tag: "CarBlack", at: new Vector3(0, 0, -10));
        car.AddComponent<Collider>();
        car.AddComponent<Rigidbody>();
        // With a Rigidbody and the AI enabled, the car gets velocity 10 toward RoadEnd. Engine
        // moves it 0.2 per frame, so the 15 units from z -10 to the wall at z 5 take 75 frames.
        var ai = car.AddComponent<CarAIControl>();
        ai.SetTarget(Obj("RoadEnd", at: new Vector3(0, 0, 200)).transform);
        // Disabled, so Engine skips its FixedUpdate and the car stays put until MainMenuScene,
        // which holds it as cai, deals with it.
        ai.enabled = false;
        var zone = Obj("Zone");
        // Engine.Frame moves bodies but checks no overlaps, so the zone's trigger messages come
        // from the enter, exit and collide commands.
        zone.AddComponent<Collider>();
        var chase = zone.AddComponent<MainMenuScene>();
        chase.parkingtext = TextObj("ParkingText", active: false, text: "Happy Parking").gameObject;
        chase.cai = ai;
        chase.cube = Obj("Wall", at: new Vector3(0, 0, 5));
        chase.cube.AddComponent<Collider>();
        chase.red = SirenLight("SirenRed");
        chase.blue = SirenLight("SirenBlue");
        chase.siren = Obj("Siren").AddComponent<AudioSource>();
        // AudioSource.isPlaying needs enabled, so the siren starts silent.
        chase.siren.enabled = false;
    }

    static void LevelSelection()
    {
        var levels = Obj("LevelsSelection");
        for (int level = 1; level <= 5; level++)
        {
            // Buttons Level1Button to Level5Button, each with a hidden Selected child. Lock
            // children are added to levels 2 to 5, so only level 1 is laid out unlocked.
            var button = Obj("Level" + level + "Button", levels);
            Obj("Selected", button, false);
            if (level > 1) Obj("Lock", button);
        }
        var selection = Obj("UILevelSelection").AddComponent<UILevelSelection>();
        selection.levelsSelection = levels;
        // Matches the five buttons built by the loop above.
        selection.totalLevels = 5;
        selection.loadingScreen = Obj("LoadingScreen", active: false);
    }

    static void Level()
    {
        // Its fields are wired further down. Engine runs Awake only in the next frame, so the late
        // assignment is in place by then.
        var ui = Obj("UINController").AddComponent<UINController>();
        // The MainCamera tag is what Camera.main searches for.
        var camera = Obj("Main Camera", tag: "MainCamera", at: new Vector3(0, 5, -10));
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<SmoothFollow>();
        camera.AddComponent<AudioListnerController>();

        // The player stays at the origin, so the bay at z 20 is 20 units straight ahead.
        var player = Obj("Player", tag: "Player");
        var body = player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        var control = player.AddComponent<CarUserControl>();
        control.uiController = ui;
        var engineSound = player.AddComponent<CarAudio>();
        var parking = player.AddComponent<Parking>();
        follow.target = player.transform;
        // A child of the player 3 units up, so it moves with the car. ArrowMovement gets the head
        // and a limit of 0.5.
        var arrow = Obj("Arrow", player, at: new Vector3(0, 3, 0));
        var arrowScript = arrow.AddComponent<ArrowScript>();
        var arrowMovement = arrow.AddComponent<ArrowMovement>();
        arrowMovement.arrow = Obj("ArrowHead", arrow);
        arrowMovement.maxPosition = 0.5f;
        Obj("Wheel", player, at: new Vector3(1, 0, 1)).AddComponent<RotationHelper>();

        var bay = Obj("ParkingBay", at: new Vector3(0, 0, 20));
        foreach (var marker in new[] { "Front", "Back", "Right", "Left" }) Obj(marker, bay).AddComponent<Collider>();
        arrowScript.target = bay.transform;

        // Starts inactive at (10, 0, 30). It is handed to Parking below as criminalCar, and its AI
        // drives toward Hideout at z 400.
        var criminal = Obj("CriminalCar", active: false, at: new Vector3(10, 0, 30));
        var criminalBody = criminal.AddComponent<Rigidbody>();
        criminal.AddComponent<Collider>();
        var criminalScript = criminal.AddComponent<CriminalScript>();
        criminalScript.sm = follow;
        criminalScript.rb1 = body;
        criminalScript.rb2 = criminalBody;
        criminal.AddComponent<CarAIControl>().SetTarget(Obj("Hideout", at: new Vector3(0, 0, 400)).transform);

        // The timer text and the TimeController both start inactive. Parking receives both as
        // objects, and the timer gets 2 as minuites.
        var timerText = TextObj("TimerText", active: false);
        var timer = Obj("TimeController", active: false).AddComponent<TimeController>();
        timer.timerText = timerText;
        timer.minuites = 2;
        parking.parkingText = TextObj("ParkingText", active: false, text: "Happy Parking");
        parking.sm = follow;
        parking.parking = bay;
        parking.rb = body;
        parking.criminalCar = criminal;
        parking.arrow = arrowScript;
        parking.timeController = timer.gameObject;
        parking.timertext = timerText.gameObject;

        // GamePlay starts active. The paused, completed and failed panels start inactive, each
        // holding its own score text.
        ui.gamePlay = Obj("GamePlay");
        ui.scoreText = TextObj("ScoreText", ui.gamePlay);
        ui.soundImg = Obj("SoundImg", ui.gamePlay);
        ui.gamePaused = Obj("GamePaused", active: false);
        ui.pausedScoreText = TextObj("PausedScoreText", ui.gamePaused);
        ui.levelCompleted = Obj("LevelCompleted", active: false);
        ui.completedScoreText = TextObj("CompletedScoreText", ui.levelCompleted);
        ui.levelFailed = Obj("LevelFailed", active: false);
        ui.failedScoreText = TextObj("FailedScoreText", ui.levelFailed);
        ui.cu = control;
        // Two plain sprites fill musicImages.
        ui.musicImages = new[] { new Sprite(), new Sprite() };
        ui.sm = follow;
        // BLL and BLR are inactive children of the player, and the siren lights and the disabled
        // siren audio hang on the player as well.
        ui.BLL = Obj("BLL", player, false);
        ui.BLR = Obj("BLR", player, false);
        ui.sirenLightRed = SirenLight("SirenRed", player);
        ui.sirenLightBlue = SirenLight("SirenBlue", player);
        ui.audio1 = Obj("Siren", player).AddComponent<AudioSource>();
        ui.audio1.enabled = false;
        ui.caudio = engineSound;

        // Four corners of a 120-unit square. ToArray builds the objects once, so the cars and
        // traffic scripts below share the same waypoints rather than rebuilding them on each
        // enumeration.
        var waypoints = new[] { new Vector3(0, 0, 60), new Vector3(60, 0, 60), new Vector3(60, 0, -60), new Vector3(-60, 0, -60) }
            .Select((at, i) => Obj("Waypoint" + (i + 1), at: at)).ToArray();
        var cars = new[] { "Audi", "Audi2", "CarBlack", "SkyCar", "SkyCar2" }.Select((tag, i) =>
        {
            // Five cars at z -30, spaced 6 apart on x: index 0 at -12, index 4 at 12. Each is
            // tagged with its own name. Without a Rigidbody, CarAIControl moves the transform 0.2
            // per frame toward Waypoint1.
            var car = Obj(tag, tag: tag, at: new Vector3(i * 6 - 12, 0, -30));
            car.AddComponent<Collider>();
            car.AddComponent<CarAIControl>().SetTarget(waypoints[0].transform);
            return car;
        }).ToArray();
        foreach (var waypoint in waypoints)
        {
            waypoint.AddComponent<Collider>();
            var traffic = waypoint.AddComponent<TrafficScript>();
            // Each waypoint's nextTarget holds the other three waypoints, and every waypoint gets
            // all five cars.
            traffic.nextTarget = waypoints.Where(w => w != waypoint).Select(w => w.transform).ToArray();
            traffic.traficCarAudi = cars[0];
            traffic.traficCarAudi2 = cars[1];
            traffic.traficBlackCar = cars[2];
            traffic.traficCarSky = cars[3];
            traffic.traficCarSky2 = cars[4];
        }

        // Two lights carry the Light tag.
        Obj("Light1", tag: "Light").AddComponent<Light>();
        Obj("Light2", tag: "Light").AddComponent<Light>();
        Obj("LightsController").AddComponent<LightsController>();

        // The ball starts at (5, 0, 5) with a Rigidbody for Ball to push.
        var ball = Obj("Ball", at: new Vector3(5, 0, 5));
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Ball>();
        ball.AddComponent<BallUserControl>();
    }
}
