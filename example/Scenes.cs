// The example's scenes: each scene the scripts load by name, built from the game's own components
// and wired as the engine's scene files would wire them.
using System;
using System.Linq;
using TMPro;
using Thinksquirrel.Utilities;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picks a layout by exact scene name in this order: Startup, MainMenu, the three pickers, any
/// level name in GameDataConst.PlanetData, and Plain for the rest. Contains searches each planet's
/// string array whole, so "AT 18" matches in the second row and builds Level, while "Credits" falls
/// through to Plain. Every level scene gets the same layout.
/// </summary>
public static class Scenes
{
    public static void Build(string scene) {
        if(scene == "Startup") {
            Startup();
        } else if(scene == "MainMenu") {
            MainMenu();
        } else if(scene == "Levels" || scene == "AstroEarth" || scene == "Greenicus") {
            Picker(scene);
        } else if(GameDataConst.PlanetData.Any(planet => planet.Contains(scene))) {
            Level();
        } else {
            Plain(scene);
        }
    }

    /// <summary>
    /// Parents the object before setting localPosition, so x and y are offsets from the parent;
    /// with no parent they are world coordinates.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f) {
        var go = new GameObject(name);
        if(parent != null) {
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    /// <summary>
    /// Program's click command finds this object by name and calls the delegate stored here, but
    /// only while the button is interactable.
    /// </summary>
    static GameObject Button(string name, GameObject parent, Action onClick) {
        var go = Make(name, parent);
        go.AddComponent<Button>().onClick = onClick;
        return go;
    }

    /// <summary>
    /// A parentless object with an Animator, the form every menu and game panel takes here; buttons
    /// built with it as parent become its children.
    /// </summary>
    static GameObject Panel(string name) {
        var go = Make(name);
        go.AddComponent<Animator>();
        return go;
    }

    /// <summary>
    /// T picks the text kind, screen-space TextMeshProUGUI or world-space TextMeshPro; the text
    /// starts empty unless given.
    /// </summary>
    static GameObject Text<T>(string name, GameObject parent, string text = "") where T : TMP_Text, new() {
        var go = Make(name, parent);
        go.AddComponent<T>().text = text;
        return go;
    }

    /// <summary>
    /// What every launch holds: the objects kept across scenes, and StartupLoader.
    /// </summary>
    static void Startup() {
        var camera = Make("Main Camera");
        // Camera.main looks up this tag, and Program projects tap and swipe positions through
        // Camera.main, so without it those commands would throw.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraShake>();
        // Only the camera and EasyTouch are kept here; GameState and LevelManager keep themselves
        // in their own Awake and destroy later duplicates.
        UnityEngine.Object.DontDestroyOnLoad(camera);
        var touch = Make("EasyTouch");
        touch.AddComponent<EasyTouch>();
        UnityEngine.Object.DontDestroyOnLoad(touch);
        Make("Sound").AddComponent<ATsSoundManager>();
        Make("GameState").AddComponent<GameState>();
        Make("LevelManager").AddComponent<LevelManager>();
        // StartupLoader comes last, so the objects above already exist when it loads the next
        // scene.
        Make("Startup").AddComponent<StartupLoader>();
    }

    static void MainMenu() {
        var root = Make("MainMenu");
        var menu = root.AddComponent<MainMenuController>();
        var loader = root.AddComponent<LevelLoader>();
        var menus = root.AddComponent<MenuLoader>();
        root.AddComponent<MainMenuBackButton>();
        menu.optionsPanel = Panel("options panel");
        menu.helpPanel = Panel("help panel");
        menu.overlayPanel = Panel("overlay");
        // Each on/off pair calls the same toggle method, so either button of a pair flips the
        // setting.
        menu.effectsOnButton = Button("effects on", menu.optionsPanel, menu.ToggleEffects);
        menu.effectsOffButton = Button("effects off", menu.optionsPanel, menu.ToggleEffects);
        menu.musicOnButton = Button("music on", menu.optionsPanel, menu.ToggleMusic);
        menu.musicOffButton = Button("music off", menu.optionsPanel, menu.ToggleMusic);
        Button("reset", menu.optionsPanel, menu.ResetPlayerPrefs);
        Button("close options", menu.optionsPanel, menu.HideOptions);
        Button("close help", menu.helpPanel, menu.HideHelp);
        Button("options", root, menu.ShowOptions);
        Button("help", root, menu.ShowHelp);
        Button("play", root, loader.GotoBlueLevels);
        Button("AstroEarth", root, menus.LoadAstroEarth);
        Button("Greenicus", root, menus.LoadGreenicus);
        Button("credits", root, loader.GotoCredits);
        Button("settings", root, menus.LoadOptions);
    }

    /// <summary>
    /// Levels: both planets' levels on a two-page picker. AstroEarth and Greenicus: the levels of
    /// that planet.
    /// </summary>
    static void Picker(string scene) {
        var root = Make(scene);
        var picker = root.AddComponent<MenuSwipeController>();
        picker.more = Button("more", root, picker.ShowMore);
        picker.less = Button("less", root, picker.ShowLess);
        // The picker opens on its first page: less starts inactive and page 2's image is drawn at
        // 0.3 alpha.
        picker.less.SetActive(false);
        picker.page1 = Make("page1", root);
        picker.page1.AddComponent<Image>();
        picker.page2 = Make("page2", root);
        picker.page2.AddComponent<Image>().color = new Color(1f, 1f, 1f, 0.3f);
        // The back object has no parent; its controller returns to MainMenu.
        Make("back").AddComponent<BackButtonController>().sceneName = "MainMenu";
        if(scene == "Levels") {
            var loader = root.AddComponent<LevelLoader>();
            Button("menu", root, root.AddComponent<MenuLoader>().LoadMainMenu);
            // Levels shows all 30 levels: planet 1 on page 1 as "level 1-n", planet 2 on page 2 as
            // "level 2-n", each loaded through LevelLoader.
            for(var level = 1; level <= 15; level++) {
                // Copies the counter: a C# for loop shares one variable across iterations, so
                // lambdas capturing level directly would all see 16 once the loop ends.
                var n = level;
                LevelButton("level 1-" + n, picker.page1, 1, n, () => loader.LoadBlueLevel(n));
                LevelButton("level 2-" + n, picker.page2, 2, n, () => loader.LoadGreenLevel(n));
            }
        } else {
            var world = scene == "AstroEarth" ? 1 : 2;
            if(world == 1) {
                root.AddComponent<AssignPlanet1>();
            }
            for(var level = 1; level <= 15; level++) {
                var n = level;
                // Levels 1 to 8 go on page 1 and 9 to 15 on page 2; here the picker itself loads
                // the level, not LevelLoader.
                LevelButton("level " + n, level <= 8 ? picker.page1 : picker.page2, world, n, () => picker.LoadLevel(n));
            }
        }
    }

    /// <summary>
    /// Each button carries a LevelLock told its world and level, with a number label and a padlock
    /// child for it to work on.
    /// </summary>
    static void LevelButton(string name, GameObject page, int world, int level, Action onClick) {
        var button = Button(name, page, onClick);
        button.AddComponent<Image>();
        var levelLock = button.AddComponent<LevelLock>();
        levelLock.world = world;
        levelLock.level = level;
        levelLock.text = Text<TextMeshProUGUI>("text", button, level.ToString());
        levelLock.padlock = Make("padlock", button);
    }

    /// <summary>
    /// One level: a start, a destination and an outpost, the craft docked at the start, and four
    /// animals: a pilot Monkey that keeps the peace, a Dog that attacks the Cat, and a Cat that
    /// attacks the Mouse.
    /// </summary>
    static void Level() {
        var facadeObject = Make("Facade");
        var facade = facadeObject.AddComponent<ATFacade>();
        var game = facadeObject.AddComponent<GameMenuController>();
        var loader = facadeObject.AddComponent<LevelLoader>();
        game.rules = new[] {Rule(1, 1), Rule(1, 2), Rule(1, 3), Rule(1, 5), Rule(2, 1), Rule(2, 1), Rule(2, 6)};
        game.pausePanel = Panel("pause panel");
        game.gameoverPanel = Panel("gameover panel");
        game.overlayPanel = Panel("overlay");
        game.helpPanel = Panel("help panel");
        game.screenPanel = Make("pages", game.helpPanel);
        game.screenPanel.AddComponent<RectTransform>();
        game.leftButton = Button("left", game.helpPanel, game.MovePanelRight);
        game.rightButton = Button("right", game.helpPanel, game.MovePanelLeft);
        game.okButton = Button("ok", game.helpPanel, () => game.SetHelp(false));
        game.pauseButton = Button("pause", facadeObject, () => game.SetPause(true));
        game.helpButton = Button("help", facadeObject, () => game.SetHelp(true));
        game.levelText = Text<TextMeshPro>("level text", facadeObject);
        Button("resume", game.pausePanel, () => game.SetPause(false));
        Button("restart", game.pausePanel, loader.ReloadLevel);
        Button("levels", game.pausePanel, loader.ReturnToLevels);
        Button("menu", game.pausePanel, loader.GotoMainMenu);
        Button("next", game.gameoverPanel, loader.LoadNext);
        var card = Make("gameover card", game.gameoverPanel);
        card.AddComponent<BoxCollider>();
        card.AddComponent<GameOver>();

        Make("back").AddComponent<LevelBackButton>().facade = facadeObject;
        Make("swipes").AddComponent<GameSwipeController>();
        var tutorial = Make("tutorial").AddComponent<TutorialSystem>();
        tutorial.pilotHelp = Make("pilot hint", tutorial.gameObject);
        tutorial.transportHelp = Make("transport hint", tutorial.gameObject);
        tutorial.waypointHelp = Make("waypoint hint", tutorial.gameObject);
        // All three hints start hidden; TutorialSystem shows and hides them on LeanTween events,
        // which ATAnimal dispatches when the pilot is moved on planet 1 level 1 (3 shows and 4
        // hides the transport hint).
        tutorial.pilotHelp.SetActive(false);
        tutorial.transportHelp.SetActive(false);
        tutorial.waypointHelp.SetActive(false);
        var rule = Make("rule card");
        rule.AddComponent<BoxCollider>();
        rule.AddComponent<HideRule>();
        Text<TextMeshProUGUI>("level number", null).AddComponent<LevelNumber>();
        var graphic = Make("planet graphic").AddComponent<LevelPlanetGraphic>();
        graphic.blue = Make("blue", graphic.gameObject);
        graphic.blueText = Text<TextMeshProUGUI>("blue text", graphic.blue);
        graphic.blueTextBG = Text<TextMeshProUGUI>("blue text bg", graphic.blue);
        graphic.green = Make("green", graphic.gameObject);
        graphic.greenText = Text<TextMeshProUGUI>("green text", graphic.green);
        graphic.greenTextBG = Text<TextMeshProUGUI>("green text bg", graphic.green);

        // Docks line up with the craft: Start's dock lands at world (0, -2.5), exactly where the
        // Transport is placed below, so the craft begins docked at the start; the Destination dock
        // lands at (0, 2.5) and the Outpost dock at (-5, 0).
        facade.startLocation = Station<ATStartLocation>("Start", 0f, -4f, 0f, 1.5f);
        facade.destination = Station<ATDestination>("Destination", 0f, 4f, 0f, -1.5f);
        facade.outpost = Station<ATOutpost>("Outpost", -7f, 0f, 2f, 0f);
        facade.isOutpostEnabled = true;
        var craft = Make("Transport", null, 0f, -2.5f);
        facade.transport = craft.AddComponent<ATTransport>();
        craft.AddComponent<ATTransportFSM>();
        // The craft is its own standing and dock object, so its seats are direct children of it.
        facade.transport.standingObject = craft;
        facade.transport.dockObject = craft;
        var sprite = Make("sprite", craft);
        sprite.AddComponent<Animator>();
        Make("Rockets", sprite).SetActive(false);
        // Two seats let the craft carry at most two animals; they are made after ATTransport is
        // added, so each seat's Awake finds a station in its parents.
        Seat(craft, 0, -0.5f);
        Seat(craft, 1, 0.5f);

        // The animals are children of the start station and each boards it in its own Start; four
        // animals fill its four seats.
        var start = facade.startLocation.gameObject;
        // Priorities run from Monkey 4 down to Mouse 1, so when the Cat and the Mouse are both
        // threatened the Mouse's conflict is animated. The Cat fears the Dog, the Mouse fears the
        // Cat, the Monkey neutralizes both and is the only pilot.
        Animal("Monkey", start, ATAnimalType.Monkey, 4, new ATAnimalType[0], new ATAnimalType[0]).isPilot = true;
        Animal("Dog", start, ATAnimalType.Dog, 3, new ATAnimalType[0], new ATAnimalType[0]);
        Animal("Cat", start, ATAnimalType.Cat, 2, new[] {ATAnimalType.Dog}, new[] {ATAnimalType.Monkey});
        Animal("Mouse", start, ATAnimalType.Mouse, 1, new[] {ATAnimalType.Cat}, new[] {ATAnimalType.Monkey});

        // Scenery at x 6 to 8, right of every station (x -7 to 0).
        var sun = Make("sun", null, 7f, 4f);
        sun.AddComponent<Animator>();
        sun.AddComponent<CelestialBody>();
        var satellite = Make("satellite", null, 8f, 0f);
        satellite.AddComponent<Animator>();
        satellite.AddComponent<SatelliteInit>();
        Make("rock", null, 6f, -4f).AddComponent<RandomSRT>();
        Make("bounds").AddComponent<HideBounds>();
        var critter = Make("critter", null, 7f, -2f);
        critter.AddComponent<BoxCollider>();
        critter.AddComponent<Animator>();
        critter.AddComponent<TestAnimator>();
    }

    static GameMenuController.LevelRule Rule(int world, int level) {
        return new GameMenuController.LevelRule {world = world, level = level};
    }

    /// <summary>
    /// Seats are named "seat 0", "seat 1" and so on; order is what ATPlaceholder fills by, lowest
    /// first.
    /// </summary>
    static void Seat(GameObject parent, int order, float x) {
        Make("seat " + order, parent, x).AddComponent<ATPlaceholder>().order = order;
    }

    /// <summary>
    /// A station whose taps count only while its collider is on, with four seats.
    /// </summary>
    static T Station<T>(string name, float x, float y, float dockX, float dockY) where T : ATStation, new() {
        // Its BoxCollider starts off, so Program's tap reports the station as taking no touch
        // until the collider is enabled.
        var go = Make(name, null, x, y);
        go.tag = "STATION";
        go.AddComponent<BoxCollider>().enabled = false;
        // The station is added before its seats exist, since each seat's Awake registers with the
        // ATStation in its parents; the four seats sit at x -1.5, -0.5, 0.5 and 1.5 under
        // standing.
        var station = go.AddComponent<T>();
        station.standingObject = Make("standing", go);
        station.dockObject = Make("dock", go, dockX, dockY);
        for(var i = 0; i < 4; i++) {
            Seat(station.standingObject, i, i - 1.5f);
        }
        return station;
    }

    static ATAnimal Animal(string name, GameObject station, ATAnimalType type, int priority, ATAnimalType[] threats, ATAnimalType[] neutralizers) {
        var go = Make(name, station);
        go.AddComponent<BoxCollider>();
        // The Animator must share the object with ATAnimal, whose anim reads it through
        // GetComponent on each use.
        go.AddComponent<Animator>();
        Make(name + " sprite", go).AddComponent<SpriteRenderer>();
        go.AddComponent<AutoSort>();
        // ATAnimal comes last, and its type, priority and threat data are set before its Start
        // boards the station.
        var animal = go.AddComponent<ATAnimal>();
        animal.animalType = type;
        animal.threatPriority = priority;
        animal.animalData = new ATAnimalData {ThreatList = threats, NeutralizeList = neutralizers};
        return animal;
    }

    /// <summary>
    /// Intro, Credits, GameOver, Options, GDCMenu: play the first level, the main menu, GDCMenu.
    /// </summary>
    static void Plain(string scene) {
        // Every plain scene gets the same three buttons whatever its name, so any scene name not
        // handled above still builds.
        var root = Make(scene);
        var loader = root.AddComponent<LevelLoader>();
        Button("play", root, loader.LoadFirst);
        Button("menu", root, loader.GotoMainMenu);
        Button("gdc", root, root.AddComponent<ButtonHandler>().MainMenu);
    }
}
