// Builds each scene in code, as the engine would load it from the scene files (which are not
// written): the objects, names, tags and children that the scripts look up, wired as the scenes
// wire them. Missing art is a plain, named placeholder.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Engine.Load calls Build with its building flag set, and under that flag AwakeTree does nothing;
/// Load wakes the scene's roots only after Build returns, when every reference below is already
/// wired.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Index 5, Result, has no case in Build, so that scene builds no objects, though its name is
    /// still answered.
    /// </summary>
    public static readonly string[] Names = { "Intro", "Menu", "GunSelect", "LevelSelection", "GamePlay", "Result", "Store", "Rescue" };
    /// <summary>
    /// Templates fills these and Zombie reads them, so within one build Templates must run before
    /// any Zombie call, or the zombies get the templates of an earlier build or nulls.
    /// </summary>
    static GameObject[] models;
    static GameObject healthBar, headshotText;

    public static string Build(int index)
    {
        Console.WriteLine("scene " + index + " " + Names[index]);
        switch (index)
        {
            case 0: Intro(); break;
            case 1: Menu(); break;
            case 2: Add<GunRotator>("Gun"); break;
            case 3: LevelBrowser(); break;
            case 4: GamePlayScene(); break;
            case 6: StorePage(); break;
            case 7: Rescue(); break;
        }
        // Placeholders come last so that they fill only the fields that the scene code above left
        // empty.
        FillNullFields();
        return Names[index];
    }

    static void Intro()
    {
        var intro = Add<PrivevioGameScript>("Intro");
        intro.menuSound = Add<AudioSource>("MenuSound");
        intro.menuSound.loop = true;
        intro.loading = Label("Loading", "Loading");
        intro.shg = Obj("Splash");
        intro.dsf = Add<DefaultScreenFader>("Fader").gameObject;
        // The promo panel starts inactive; its three children are active themselves but stay out
        // of the active hierarchy until the panel is shown.
        intro.localAd = Obj("PromoPanel", null, false);
        Obj("Ad", intro.localAd);
        Obj("Install", intro.localAd);
        Obj("Later", intro.localAd);
    }

    static void Menu()
    {
        var other = Add<OtherGames>("OtherGames");
        Add<Image>("Icon", other.gameObject);
        // Each entry's link is a package name like com.example.game1, which the install command
        // can add to the device's installed apps.
        other.otherGamesData = new GamesData[3];
        for (int i = 0; i < 3; i++)
        {
            other.otherGamesData[i] = new GamesData { name = "Example Game " + (i + 1), link = "com.example.game" + (i + 1), icon = new Sprite { name = "Game" + (i + 1) + "Icon" } };
        }
        Add<Test>("Notify");
        TextTyper typer = Label("Story", "Hunt them before they hunt you.").gameObject.AddComponent<TextTyper>();
        typer.typeSound = new AudioClip { name = "TypeSound" };
        typer.next = Obj("Next", null, false);
    }

    static void LevelBrowser()
    {
        var browser = Add<LevelSelection>("LevelSelection");
        browser.prevButton = Obj("Previous");
        browser.nextButton = Obj("Next");
        browser.levelText = Label("Level", "0  0  1");
        browser.stars = Obj("Stars");
        // Six children: Star1 to Star3 for i from 0 to 2, then Earned1 to Earned3, since i = 3
        // gives "Earned" + (3 - 2).
        for (int i = 0; i < 6; i++) Obj(i < 3 ? "Star" + (i + 1) : "Earned" + (i - 2), browser.stars);
    }

    static void GamePlayScene()
    {
        GameObject player = Player();
        var play = Add<GamePlay>("GamePlay");
        play.gameObject.AddComponent<Timer>().timeFilled = Add<Image>("TimeBar");
        play.player = player;
        play.playerTransform = player.transform;
        play.playerScript = player.GetComponent<FPSPlayer>();
        // Player has just created the Main Camera object, so this lookup finds it.
        play.mainCamera = GameObject.Find("Main Camera");
        play.weapons = Obj("Weapons");
        // Five weapons, Weapon0 to Weapon4, each starting with 30 bullets.
        for (int i = 0; i < 5; i++) Add<WeaponBehavior>("Weapon" + i, play.weapons).bulletsLeft = 30;
        play.control = Obj("Controls");
        Obj("Look", play.control);
        play.joyStick = Obj("Joystick", play.control);
        play.runButton = Obj("Run", play.control);
        play.fireButton = Obj("Fire", play.control);
        play.mediPack = Obj("MediPack", play.control);
        play.ZoomButton = Obj("Zoom", play.control);
        play.lifeRefilerButton = Obj("LifeRefiller", null, false);
        play.zombiesText = Label("Kills", "");
        play.bullets = Label("Bullets", "");
        play.medicsText = Label("Medics", "");
        play.lifeImage = Add<Image>("Life");
        play.map = Obj("Map");
        play.otherScreen = Obj("OtherScreen");
        play.tutorialScreen = Obj("Tutorial");
        // Five inactive steps, Step0 to Step4, under the tutorial screen.
        for (int i = 0; i < 5; i++) Obj("Step" + i, play.tutorialScreen, false);
        play.tutorialStatement = Label("Statement", "", play.tutorialScreen);
        play.skipTutorialButton = Obj("Skip", play.tutorialScreen);
        // The NextButton object is made inline as the label's parent, so only its text is kept on
        // GamePlay.
        play.nextButtonText = Label("NextText", "Next", Obj("NextButton", play.tutorialScreen));
        play.missionScreen = Obj("MissionScreen", null, false);
        play.missionNo = Label("MissionNo", "", play.missionScreen);
        play.missionDetail = Label("MissionDetail", "", play.missionScreen);
        play.pauseScreen = Obj("PauseScreen", null, false);
        play.sensitivitytext = Label("Sensitivity", "SENSITIVITY", play.pauseScreen);
        play.loadingScreen = Obj("LoadingScreen", null, false);
        play.gameplayStore = Obj("GameplayStore", null, false);
        play.medicsXtext = Label("MedicsX", "", play.gameplayStore);
        play.noMoreMedicsStatement = Obj("NoMoreMedics", null, false);
        play.freeModePositions = Obj("SpawnGroups");
        // Four spawn groups at x 0, 200, 400 and 600, each with three points at local offsets from
        // its group; for example, Point3 of Group1 sits 40 units toward negative x from that
        // group's x of 200.
        for (int g = 0; g < 4; g++)
        {
            GameObject group = Obj("Group" + g, play.freeModePositions);
            group.transform.position = new Vector3(g * 200, 0, 0);
            At(Obj("Point1", group), 20, 0, 0);
            At(Obj("Point2", group), 0, 0, 30);
            At(Obj("Point3", group), -40, 0, 0);
        }
        Templates();
        // The one zombie here is inactive at the origin and is handed to GamePlay as its zombies
        // object.
        play.zombies = Zombie(null, false, new Vector3(0, 0, 0));
    }

    static void StorePage()
    {
        var store = Add<Store>("Store");
        store.coinsText = Label("Coins", "");
        store.medicsText = Label("Medics", "");
    }

    static void Rescue()
    {
        GameObject player = Player();
        GameObject survivor = Obj("Survivor");
        survivor.tag = "Player";
        At(survivor, 0, 0, 4);
        survivor.AddComponent<Animator>();
        // With a stopping distance of 2, the survivor's agent halts 2 units short of its
        // destination.
        survivor.AddComponent<NavMeshAgent>().stoppingDistance = 2;
        survivor.AddComponent<NavMeshScript>().tar = player;
        Templates();
        GameObject steps = Obj("Steps");
        // Step1 starts active, and Step2 and Step3 start inactive; their zombies are made active
        // but stay out of the active hierarchy until their step is. Step1 holds one zombie, Step2
        // two and Step3 one.
        GameObject step = Step(steps, true);
        Zombie(step, true, new Vector3(0, 0, 9));
        step = Step(steps, false);
        Zombie(step, true, new Vector3(10, 0, 0));
        Zombie(step, true, new Vector3(-10, 0, 0));
        Zombie(Step(steps, false), true, new Vector3(0, 0, -12));
    }

    static GameObject Step(GameObject steps, bool active)
    {
        // The number is counted before the new child is added: the first call names Step1, the
        // second Step2.
        return Add<RescueMissionChecker>("Step" + (steps.transform.childCount + 1), steps, active).gameObject;
    }

    static GameObject Player()
    {
        GameObject player = Obj("FPS Player");
        player.tag = "Player";
        player.AddComponent<FPSPlayer>();
        player.AddComponent<FPSRigidBodyWalker>().capsule = player.AddComponent<CapsuleCollider>();
        GameObject camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraControl>().playerObj = player;
        return player;
    }

    // The zombie's three models, its health bar and headshot text, inactive as templates, and the
    // "Headshot" object that the text goes under.
    static void Templates()
    {
        // A fresh array is made on each call, so earlier zombies keep pointing at the models of
        // the build they came from.
        models = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            models[i] = Obj("ZombieModel" + (i + 1), null, false);
            models[i].AddComponent<Animation>();
            models[i].AddComponent<Renderer>();
            models[i].AddComponent<RandomTexture>().textures = new[] { Art<Texture>("Skin1"), Art<Texture>("Skin2"), Art<Texture>("Skin3") };
        }
        healthBar = Add<CameraFacingBillboard>("HealthBar", null, false).gameObject;
        Add<Image>("Fill", healthBar);
        Add<Image>("Back", healthBar);
        headshotText = Label("HeadshotText", "HEADSHOT", null, false).gameObject;
        GameObject headshot = Obj("Headshot");
        headshot.tag = "Headshot";
        Obj("HeadshotPoint", headshot);
    }

    static GameObject Zombie(GameObject parent, bool active, Vector3 position)
    {
        ZombieAI zombie = Add<ZombieAI>("Zombie", parent, active);
        zombie.transform.position = position;
        // Every zombie of a build shares the same models array and the same health bar and
        // headshot text templates.
        zombie.zombies = models;
        zombie.healthBar = healthBar;
        zombie.headshotText = headshotText;
        zombie.gameObject.AddComponent<NavMeshAgent>();
        zombie.gameObject.AddComponent<SWS.splineMove>();
        zombie.gameObject.AddComponent<MapMarker>();
        zombie.gameObject.AddComponent<AudioSource>();
        return zombie.gameObject;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, string text, GameObject parent = null, bool active = true)
    {
        Text label = Add<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    static T Art<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    static void At(GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
    }

    // A public field of a game script that the scene leaves empty gets a plain object of its type,
    // named after the field with a capital first letter.
    static void FillNullFields()
    {
        // All is listed before any placeholder is made, so inactive objects get filled too, while
        // the placeholders' own fields are not visited.
        foreach (GameObject go in All())
        {
            foreach (Component c in go.components.ToArray())
            {
                // Only types in the global namespace are filled, which leaves UnityEngine,
                // UnityEngine.UI and other namespaced components as they are.
                if (c.GetType().Namespace != null) continue;
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    // Only null fields of a UnityEngine.Object type qualify; arrays such as
                    // GameObject[] and value-typed fields are skipped.
                    if (!typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) || f.GetValue(c) != null) continue;
                    // A field named menuSound gets an object named MenuSound.
                    string name = char.ToUpper(f.Name[0]) + f.Name.Substring(1);
                    if (f.FieldType == typeof(GameObject)) f.SetValue(c, new GameObject(name));
                    else if (f.FieldType == typeof(Transform)) f.SetValue(c, new GameObject(name).transform);
                    else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, new GameObject(name).AddComponent(f.FieldType));
                    else
                    {
                        // Any other asset type needs a parameterless constructor; for example, an
                        // AudioClip field left empty gets a new AudioClip named after the field.
                        var art = (UnityEngine.Object)Activator.CreateInstance(f.FieldType);
                        art.name = name;
                        f.SetValue(c, art);
                    }
                }
            }
        }
    }

    /// <summary>Every object of the scene, active or not, each before its children.</summary>
    public static List<GameObject> All()
    {
        var all = new List<GameObject>();
        foreach (GameObject root in Engine.roots.ToArray()) Collect(root, all);
        return all;
    }

    static void Collect(GameObject go, List<GameObject> all)
    {
        // Each object is added before its children, inactive ones included, unlike
        // Engine.ActiveObjects.
        all.Add(go);
        foreach (Transform child in go.transform.children) Collect(child.gameObject, all);
    }
}
