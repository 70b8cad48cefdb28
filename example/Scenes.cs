// The build's scene list, as the host (Unity) would load it: 0 Menu, 1..20 level1..level20 (one
// layout for every level), 21 submenu. Each scene holds the objects the scripts look up, at the
// activity they expect, with the inspector fields they read. Art and sound are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Invector;
using Invector.CharacterController;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.SceneUtils;

public static class Scenes
{
    /// <summary>
    /// Builders are registered in build-index order: Menu, level1 to level20, then submenu. Each
    /// builder creates its scene's objects from scratch when Host loads it.
    /// </summary>
    public static void Register()
    {
        Host.Register("Menu", Menu);
        for (int i = 1; i <= 20; i++)
        {
            // The copy gives each lambda its own number. A C# for loop shares one variable, so
            // capturing i would make every level builder see 21.
            int level = i;
            Host.Register("level" + level, () => Level(level));
        }
        Host.Register("submenu", Submenu);
    }

    /// <summary>
    /// The position is local, so it is world space only for root objects. The tag is set only when
    /// given, and the object is made inactive last, when requested.
    /// </summary>
    static GameObject O(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        g.transform.localPosition = new Vector3(x, y, z);
        if (tag != null) g.tag = tag;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// set runs right after the component is added, filling the inspector fields that the game
    /// scripts read.
    /// </summary>
    static T Add<T>(GameObject g, Action<T> set = null) where T : Component
    {
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>
    /// A Button component is enough for the Call command to find it by path; the active flag lets a
    /// button start hidden.
    /// </summary>
    static GameObject Button(GameObject parent, string name, bool active = true)
    {
        var g = O(name, parent, active: active);
        Add<Button>(g);
        return g;
    }

    /// <summary>
    /// The Text sits on its own child object named after the label, so a path such as
    /// "Items/Wood/Number" reaches it.
    /// </summary>
    static Text Label(GameObject parent, string name) => Add<Text>(O(name, parent));

    /// <summary>
    /// By default this is a 2 by 2 by 2 trigger; passing trigger false makes a solid collider, as
    /// for the ground and vehicles.
    /// </summary>
    static BoxCollider Box(GameObject g, float sx = 2, float sy = 2, float sz = 2, bool trigger = true) =>
        Add<BoxCollider>(g, b => { b.size = new Vector3(sx, sy, sz); b.isTrigger = trigger; });

    /// <summary>
    /// Bodies are kinematic and gravity-free unless kinematic is false, as for the car, so nothing
    /// falls or drifts between commands.
    /// </summary>
    static Rigidbody Body(GameObject g, bool kinematic = true) => Add<Rigidbody>(g, r => { r.isKinematic = kinematic; r.useGravity = false; });

    /// <summary>
    /// Zones are root objects at height 1 with the default 2-unit trigger box, so a player at y 1
    /// standing on the zone's x and z is inside it.
    /// </summary>
    static GameObject Zone(string name, float x, float z, string tag = null)
    {
        var g = O(name, null, x, 1, z, tag);
        Box(g);
        return g;
    }

    /// <summary>
    /// Each scene that needs a fade gets its own Fading object; Show prints its current alpha.
    /// </summary>
    static GameObject Fade()
    {
        var fade = O("Fade");
        Add<Fading>(fade, f => f.fadeSpeed = 1f);
        return fade;
    }

    // ---- 0: the splash ----
    static void Menu()
    {
        // Global carries DontDestroy and Environment123 and is handed to MainMenuNewOne as
        // globalPrefab, along with the splash texture.
        var global = Host.Prefab(O("Global"));
        Add<DontDestroy>(global);
        Add<Environment123>(global);
        var splash = Add<GUITexture>(O("Splash"));
        Add<MainMenuNewOne>(O("MainMenuNewOne"), m => { m.guiTexture1 = splash; m.globalPrefab = global; });
    }

    // ---- 21: the main menu ----
    static void Submenu()
    {
        var splash = O("Splash");
        var loading = O("Loading");
        var mainMenu = O("MainMenu");
        // The four main menu buttons sit under MainMenu so MainMenuSceneManager can show or hide
        // them as one group.
        foreach (var b in new[] { "LevelSelectionBtn", "PrivacyPolicyBtn", "MoreAppBtn", "RateUsBtn" }) Button(mainMenu, b);
        var panel = O("LevelSelectionPanel");
        // The array is in level order, so LevelsImage[0] is Level1 and LevelsImage[19] is Level20.
        var levels = Enumerable.Range(1, 20).Select(i => Button(panel, "Level" + i)).ToArray();
        // Play and the "Level Locked!" text start inactive; LevelSelection gets both to switch on.
        var play = Button(panel, "Play", false);
        var locked = O("LockedText", panel, active: false);
        Add<Text>(locked, t => t.text = "Level Locked!");
        Button(panel, "Back");
        var sceneManager = O("SceneManager");
        var fade = Fade();
        Add<MainMenuSceneManager>(sceneManager, m =>
        {
            m.levelSelectionGO = panel; m.mainMenuGO = mainMenu; m.loadingGO = loading;
            m.Fading = fade; m.CALVAVEXSplash = splash;
        });
        Add<LevelSelection>(O("LevelSelection"), l => { l.txt = locked; l.Fading = fade; l.playButton = play; l.LevelsImage = levels; });
    }

    // ---- 1..20: the level ----
    static readonly int[] BossCarLevels = { 2, 6, 7, 11, 14, 19 };

    /// <summary>
    /// Every level gets the same layout. The level number changes only the number of dialogue lines
    /// and whether the boss car is present.
    /// </summary>
    static void Level(int level)
    {
        // The UI canvas, with the GameManager object.
        var canvas = O("UIElementsCanvas");
        Label(O("LoadingPanel", canvas), "Hints");
        // The instructions panel and its InstructionText start inactive, hidden until something
        // shows them.
        var instructions = O("InstructionsPanel", canvas, active: false);
        var instructionText = O("Text", instructions);
        Add<Text>(instructionText);
        Add<AudioSource>(instructionText);
        Add<InstructionText>(instructionText);
        Button(instructions, "Play");
        Button(canvas, "PauseBtn");
        var resume = O("ResumeMenu", canvas);
        foreach (var b in new[] { "Resume", "Restart", "MainMenu" }) Button(resume, b);
        var win = O("WinPanel", canvas);
        Button(win, "Next");
        Button(win, "Complete");
        var over = O("GameOverPanel", canvas);
        Button(over, "Restart");
        var controls = O("PlayerControls", canvas);
        foreach (var b in new[] { "KnockOut", "ShootBtn", "SprintBtn" }) Button(controls, b);
        Add<TouchController>(O("Joystick_Walk", controls));
        var minimap = Add<MapCanvasController>(O("MiniMap", canvas));
        var inventory = O("InventoryPanel", canvas);
        Add<Animator>(inventory);
        Label(inventory, "InventoryWarningPanel");
        var items = O("Items", inventory);
        foreach (var item in new[] { "Wood", "Stone", "Rope" }) Label(O(item, items), "Number");
        Button(canvas, "PickUpBtn");
        var gameManager = O("GameManager", canvas);
        var tips = O("InGameTipsPanel", canvas);
        Add<Animator>(tips);
        Label(tips, "Text");
        Button(canvas, "ReadMapBtn");
        Add<Image>(O("MapProgress", canvas));
        var look = O("CameraMove", canvas);
        Add<Image>(look);
        Add<TouchPad>(look);
        var sniperControls = O("SniperControls", canvas);
        Add<Slider>(O("zoomSlider", sniperControls));
        Button(sniperControls, "ZoomBtn");
        Button(canvas, "SwitchPlayerBtn");
        // The Accelerate component sits on the Accelerate button. EVP.VehicleController finds it
        // with FindObjectOfType each physics step and speeds up only while its Accelerate_Speed is
        // 1; otherwise the car slows by rollingDrag.
        Add<Accelerate>(Button(O("CarControls", canvas), "Accelerate"));
        Button(canvas, "Car Btn");
        Button(O("PanelLock", canvas, active: false), "Close");
        var hammer = Button(canvas, "HammerBtn");
        var itemBar = O("ItemBar", canvas);
        // The two slots each get a Count label and become manageScene.inventoryItems further down,
        // in this order: wood, then stone.
        var itemSlots = new[] { "WoodItem", "StoneItem" }.Select(n => { var g = O(n, itemBar); Label(g, "Count"); return g; }).ToArray();
        var instruction = O("Instruction", canvas);
        Add<Image>(instruction);
        Label(instruction, "Text");
        var subtitle = O("Subtitle", canvas);
        Add<Image>(O("BG", subtitle));
        Label(subtitle, "SubtitleText");
        var next = Button(subtitle, "Next");
        var fpsText = Label(canvas, "FPSText");
        var blood = O("Blood", canvas);
        Add<Image>(blood);
        Add<PlayerBlood>(blood);
        var cameraName = Label(canvas, "CameraName");
        // The reference is kept because the player, sniper, map and item slots are created later
        // and assigned to it only once they exist.
        var manageScene = Add<ManageScene>(gameManager);
        Add<GameManager>(gameManager);
        // The clips are named but empty, so code that picks a clip by mode can be followed by
        // name.
        var audio = Add<AudioManager>(gameManager, a =>
        {
            a.NormalModeSound = new AudioClip("Normal Ambience"); a.FightModeSound = new AudioClip("Fight Ambience");
            a.CrouchModeSound = new AudioClip("Crouch Ambience"); a.RunningModeSound = new AudioClip("Running Ambience");
            a.AlarmModeSound = new AudioClip("Alarm"); a.ReadingMapSound = new AudioClip("Reading Map");
            a.farmSound = new AudioClip("Farm Ambience"); a.actionSound = new AudioClip("Action Ambience");
        });
        Add<AudioSource>(gameManager);
        // FPSDisplay writes into the FPSText label on the canvas.
        Add<FPSDisplay>(O("FPSDisplay"), f => f.DisplayText = fpsText);
        Fade();
        // The ground box is 1 unit thick and centered at y -0.5, so its top is at y 0, and objects
        // placed at y 1 stand just above it.
        Box(O("Ground", null, 0, -0.5f, 0), 400, 1, 400, false);

        // The player: the controller on Shadow_Player, its body collider on the child Player.
        var player = O("Shadow_Player", null, 0, 1, 0, "Player");
        Add<vTopDownController>(player);
        Add<Animator>(player);
        Body(player);
        // The revolver has its own AudioSource and a MuzzleFlash child, and both are handed to
        // CustomWeaponController together with the blood splash.
        var revolver = O("Revolver", player);
        Add<AudioSource>(revolver);
        var muzzle = O("MuzzleFlash", revolver);
        var bloodSplash = Host.Prefab(O("BloodSplash"));
        Add<CustomWeaponController>(player, w => { w.revolverGun = revolver; w.MuzzleFlash = muzzle; w.BloodSplash = bloodSplash; });
        var body = O("Player", player, tag: "Player");
        Add<vCharacter>(body);
        Add<CapsuleCollider>(body);
        // The fist's hit box is on only during a punch, as its animation switches it.
        Add<EnemyPunch>(Box(O("Fist", player, 0, 0, 1, active: false), 0.4f, 0.4f, 0.4f).gameObject);
        // A small trigger box sits 0.6 units behind the player.
        Box(O("handler@weaponName", player, 0, 0, -0.6f), 0.2f, 0.2f, 0.2f);
        // The sniper rig starts at the player's position and is handed to manageScene.sniperPlayer
        // at the end.
        var sniper = O("Sniper", null, 0, 1, 0);
        Add<GunHanddle>(sniper);
        Add<FPSController>(sniper);
        O("FPSmain", sniper);
        // The camera tagged MainCamera follows the player with SmoothFollow from 4 units up and 4
        // back.
        var mainCamera = O("3rdPersonCamera", null, 0, 4, -4, "MainCamera");
        Add<Camera>(mainCamera);
        Add<SmoothFollow>(mainCamera, s => s.target = player.transform);
        var actionCamera = O("AS_ActionCamera");
        Add<Camera>(actionCamera);
        Add<AS_ActionCamera>(actionCamera);

        // Zones.
        Add<ExitPoint>(Zone("ExitPoint", 50, 0));
        Add<CompleteLevelCollider>(Zone("CompleteLevelCollider", 50, 10));
        Add<HintsTrigger>(Zone("HintsTrigger", -20, 0), h => h.TipsInstructions = "Climb the ladder to reach the roof.");
        Add<InventoryTrigger>(Zone("InventoryTrigger", -20, 10));
        Add<ObjectTrigger>(Zone("ObjectTrigger", -20, 20), t => t.HammerBtn = hammer);
        Add<CctvCameraTrigger>(Zone("CctvCamera", -20, 30));
        Zone("SniperTrigger", -20, -10);
        Add<EnemiesTrigger>(Zone("EnemiesTrigger", -20, -20));
        Add<Gate>(Zone("Gate", -20, -30));
        Add<Blade_level3>(Zone("Blade", -20, -40));
        // DetectionArea is widened to 20 by 20 around (0, -40), covering the patrolling police and
        // both patrol points 5 units to either side.
        Zone("DetectionArea", 0, -40, "DetectionArea").GetComponent<BoxCollider>().size = new Vector3(20, 2, 20);
        O("PlayerDestination", null, 0, 1, -30);
        // BladeRange is a 30 by 30 trigger centered at x -70, spanning x -85 to -55.
        Add<BladeRange>(Box(O("BladeRange", null, -70, 1, 0), 30, 2, 30).gameObject);
        O("Temple_Front", null, 991, 998, 990);
        O("TempleOutside_Front", null, -123, 0, 60);

        // Pickups, crafting and the map.
        var pickups = O("PickUps");
        // PickUps sits at the origin, so the local x of x - 6 is also world x. The six pickups lie
        // at -6, -3, 0, 3, 6 and 9 on z 20, each tagged with its material.
        foreach (var (name, tag, x) in new[] { ("Wood1", "Wood", 0f), ("Wood2", "Wood", 3f), ("Stone1", "Stone", 6f), ("Stone2", "Stone", 9f), ("Rope1", "Rope", 12f), ("Wood3", "Wood", 15f) })
            Add<ObjectPickup>(Box(O(name, pickups, x - 6, 1, 20, tag), 1, 2, 1).gameObject);
        Add<ObjectPickup>(Zone("Meat1", 6, 30, "Meat"));
        manageScene.inventoryItems = itemSlots;
        // The map object starts inactive.
        manageScene.Map = O("Map", active: false);
        O("WoodCamp", null, -30, 0, 0);

        // The raft.
        var raft = O("WoodRaft", null, -100, 0, 0);
        var heli = O("Helicopter", raft);
        Add<Rigidbody>(heli);
        Box(heli, 2, 1, 3, false);
        var heliBody = O("Body", heli);
        var center = O("Center", heli);
        var rider = O("Player", center, 0, 0, -5.19f);
        Add<Animator>(rider);
        Add<RaftSwingEffect>(O("Deck", heli));
        Add<Propeller>(O("Propeller", heli), p => p.speed = 90);
        Add<simpleHeliController>(heli, h =>
        {
            h.helibody = heliBody.transform; h.heliCenter = center.transform; h.maxEngineForce = 20; h.maxAngle = 10;
            // The ring arrow is created inactive under the raft inside the setup, so
            // simpleHeliController owns the only reference to it.
            h.tiltSpeed = 1; h.maxHeight = 129.4f; h.ringIndicateArrow = O("RingArrow", raft, active: false);
        });
        O("RaftStart", null, -100, 0, 20);
        var wave = O("Wave", null, -100, 0, -20);
        // The water trigger moves the Wave object with autoMove, both along its path and up and
        // down.
        Add<autoMove>(Box(O("Water", null, -100, 0, 0), 10, 4, 10).gameObject, a => { a.moveObj = wave; a.moveFlag = true; a.upDownFlag = true; });

        // The car and its road.
        var car = O("ToonCar", null, 30, 1, -30, "Car");
        Add<CarHandler>(car, c => c.CarStopSound = new AudioClip("Car Stop"));
        Add<MapMarker>(car);
        Add<EVP.VehicleController>(car);
        // The AudioSource is added before VehicleAudio, so VehicleAudio's Awake finds it when its
        // engine has no source set.
        Add<AudioSource>(car);
        Add<EVP.VehicleAudio>(car);
        Body(car, false);
        Box(car, 2, 1.5f, 4);
        O("Smoke", car);
        O("Car Manager");
        // The car camera follows the car through FolllowCamera.
        var carCamera = O("Car Camera", null, 30, 5, -40);
        Add<Camera>(carCamera);
        Add<FolllowCamera>(carCamera, f => f.target = car.transform);
        // The parking marker starts hidden on the minimap.
        Add<MapMarker>(Zone("ParkingTrigger", 30, 0), m => m.isActive = false);
        Zone("CarEngineTrigger", 30, 30);

        // The dialogue.
        var speaker1 = O("Commissioner", null, 22, 0, 24);
        var speaker2 = O("Informer", null, 18, 0, 24);
        Add<Animator>(speaker1);
        Add<Animator>(speaker2);
        Add<MapMarker>(speaker1);
        var subtitleTrigger = Zone("SubtitleCOL", 20, 20);
        Add<MeshRenderer>(O("Capsule", subtitleTrigger));
        // The subtitle zone's marker starts hidden on the minimap.
        Add<MapMarker>(subtitleTrigger, m => m.isActive = false);
        // The last index of the level's dialogue lines.
        int lastLine = level == 1 ? 12 : level == 5 ? 8 : new[] { 8, 12, 15, 17, 20 }.Contains(level) ? 4 : new[] { 2, 3, 4, 10 }.Contains(level) ? 5 : 7;
        Add<StartSubtitle>(subtitleTrigger, s =>
        {
            s.endSubtitle = lastLine; s.Person_1 = speaker1; s.Person_2 = speaker2; s.PlayButton = next;
            // These four objects are created inactive inside the setup, and StartSubtitle holds
            // the only references to them.
            s.Sword = O("Sword", active: false); s.Blade = O("MasterBlade", active: false);
            s.ActivateAnotherForLevel4 = O("LevelFourCollider", active: false); s.PlayerAssassin = O("PlayerAssassin", active: false);
        });

        // Police, inside the Enemies group until released.
        var enemies = O("Enemies");
        var police = O("PatrolPolice", enemies, 0, 1, -40, "Enemy");
        // The police stop 1.2 units short of a target; the patrol points 5 units to either side of
        // the police are their random targets.
        Add<NavMeshAgent>(police, a => { a.speed = 1f; a.stoppingDistance = 1.2f; });
        Add<Animator>(police);
        Add<CapsuleCollider>(police);
        Body(police);
        Add<v_AIController>(police);
        Add<AICharacterControl>(police);
        Add<EnemyAI>(police, e => e.RandomTargets = new[] { O("PatrolPoint1", null, 5, 1, -40), O("PatrolPoint2", null, -5, 1, -40) });
        var view = Box(O("AgentView", police), 10, 2, 10);
        // Centering the 10 by 10 view box 5 units forward puts it wholly in front of the police,
        // from 0 to 10 units ahead.
        view.center = new Vector3(0, 0, 5);
        Add<AIAgentView>(view.gameObject);
        // The knock-out trigger sits 1.2 units behind the police, and the punch box 0.8 units in
        // front.
        Add<SpecialAttackTrigger>(Box(O("KnockOutTrigger", police, 0, 0, -1.2f), 1, 2, 1).gameObject);
        Add<vObjectDamage>(Box(O("Punch", police, 0, 0, 0.8f), 0.4f, 0.4f, 0.4f).gameObject);

        // An animal, pedestrians, traffic and a goat.
        var meat = Host.Prefab(O("LionMeat", tag: "Meat"));
        Add<ObjectPickup>(Box(meat, 1, 1, 1).gameObject);
        var lion = O("Lion", null, 40, 1, -60, "Animal");
        Add<NavMeshAgent>(lion, a => a.speed = 4f);
        Add<Animator>(lion);
        Add<CapsuleCollider>(lion);
        Body(lion);
        Add<Image>(O("Health", O("HealthBarC", lion, 0, 2.5f, 0)));
        Add<EnemyScript>(lion, e => { e.target = player; e.damage = 25; e.LionMeat = meat; });
        // Both pedestrians share the same two waypoints, tagged P_waypoints, at z 50 and 30. They
        // start between them at z 40.
        var walkPoints = new[] { Zone("PWaypoint1", -40, 50, "P_waypoints"), Zone("PWaypoint2", -40, 30, "P_waypoints") };
        foreach (var (name, x) in new[] { ("Pedestrian1", -40f), ("Pedestrian2", -43f) })
        {
            var walker = O(name, null, x, 1, 40, "Pedestrians");
            Add<NavMeshAgent>(walker);
            Add<Animator>(walker);
            Add<CapsuleCollider>(walker);
            Body(walker);
            Add<SkinnedMeshRenderer>(O("Body", walker));
            Add<NPCPedestrian>(walker, p => p.WayPoints = walkPoints);
        }
        // The traffic car starts at z 60, midway between its two road waypoints at z 80 and 40.
        var roadPoints = new[] { Zone("CarWaypoint1", 60, 80, "CarWayPoints"), Zone("CarWaypoint2", 60, 40, "CarWayPoints") };
        var traffic = O("TrafficCar", null, 60, 1, 60);
        Add<NavMeshAgent>(traffic);
        Box(traffic, 2, 1.5f, 4, false);
        Body(traffic);
        Add<CarWaypointTraffic>(traffic, t => t.WayPoints = roadPoints);
        var goat = O("Goat", null, -60, 1, -60);
        Add<NavMeshAgent>(goat, a => a.speed = 1f);
        Add<Animator>(goat);
        Box(goat, 1, 1, 1, false);
        Body(goat);
        // The goat's two destinations lie 10 units to either side of it along z.
        Add<Goat>(goat, g => g.Locations = new[] { Zone("GoatSpot1", -60, -50, "Destination"), Zone("GoatSpot2", -60, -70, "Destination") });

        // The boss car, with its boss riding hidden, in the levels that have one.
        if (BossCarLevels.Contains(level))
        {
            var boss = O("MafiaBoss", null, -58.5f, 1, 60);
            Add<NavMeshAgent>(boss);
            Add<Animator>(boss);
            Add<CapsuleCollider>(boss);
            Body(boss);
            var fx = new[] { "Explosion", "BossSmoke", "Fire" }.Select(n => Host.Prefab(O(n))).ToArray();
            Add<NPC_Boss>(boss, b =>
            {
                b.FinalTarget = O("FinalTarget", null, -90, 1, 90); b.Explosion = fx[0]; b.Smoke = fx[1]; b.Fire = fx[2];
                b.DestroyedBuilding = O("DestroyedBuilding", active: false); b.OrignalBuilding = O("Building");
            });
            var bossCar = O("BossCar", null, -60, 1, 60);
            // SetParent keeps the world position, so the boss at x -58.5 ends up 1.5 units to the
            // side of the car at x -60, inside the car's group.
            boss.transform.SetParent(bossCar.transform);
            Add<NavMeshAgent>(bossCar, a => a.speed = 5f);
            Add<MapMarker>(bossCar);
            Box(bossCar, 2, 1.5f, 4, false);
            Body(bossCar);
            Add<Animator>(O("Model", bossCar));
            Add<LevelItem_BossCar>(bossCar, c => { c.Vehicle_Target = Zone("LevelTarget_Car", -60, 80); c.Boss_ = boss; c.Boss_Target = Zone("LevelTarget_Boss", -80, 80); });
        }

        // Cameras and the rest.
        Add<SubtitleCamera>(O("SubtitleCamera"));
        // Only the first view starts active; CameraSwitch gets both and writes to the CameraName
        // label.
        var views = new[] { O("ViewA", null, 0, 10, 0), O("ViewB", null, 0, 10, 0, active: false) };
        Add<CameraSwitch>(O("CameraSwitch"), c => { c.objects = views; c.text = cameraName; });
        // Mouse targeting is set on the patrolling police.
        Add<PlaceTargetWithMouse>(O("MouseTarget"), m => m.setTargetOn = police);
        Add<Cube>(O("Cube (3)", null, 70, 5, -70));
        var prisoner = O("Prisoner", null, 70, 1, -80);
        Add<Animator>(prisoner);
        Add<PrisonnerNpc>(prisoner);
        // The shuriken starts inactive with a destroy delay of 1.
        Add<vDestroyGameObject>(O("Shuriken", active: false), d => d.delay = 1f);
        Add<LevelReset>(O("LevelReset"));
        var loader = O("SceneAndURLLoader");
        Add<SceneAndURLLoader>(loader);
        // The pause menu is a child of the scene and URL loader.
        Add<PauseMenu>(O("PauseMenu", loader));

        // These fields are filled last, once the player and sniper exist; the minimap follows the
        // player's transform.
        manageScene.MainPlayer = player;
        manageScene.sniperPlayer = sniper;
        minimap.playerTransform = player.transform;
    }
}
