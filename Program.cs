// The start: it does the engine's part. It builds the scene that the scripts expect, with the public
// fields that the scene would set (art and sound are blank placeholders with a name), runs its frames,
// and reads the commands tap N, press NAME and escape from standard input.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Both methods below need Build to have run first. Command and Screen read FloorManager.instance
/// and the gui field, and both are set up only while Build runs.
/// </summary>
public static class Program
{
    /// <summary>
    /// Screen reads the five screens, the labels, the arrow sprite and the life meters through this
    /// field. Build replaces it each time it runs.
    /// </summary>
    internal static GUIManager gui;
    /// <summary>
    /// A press command sends its message to these objects in this order: the UI root, then InApp,
    /// then Ads. Each component on them that has a method of that name gets called.
    /// </summary>
    static GameObject[] buttonTargets;

    public static void Main()
    {
        Build();
        Console.WriteLine(Screen());
        string line;
        // Quit is checked before a line is read, so a command that calls Application.Quit ends the
        // loop without waiting for more input.
        while (!Application.quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Command(line));
    }

    // Unloads any scene before, builds this one, and runs it until nothing is pending.
    internal static void Build()
    {
        Engine.Unload();
        // The quit flag is static, so it is cleared here; otherwise a quit from a scene built
        // earlier in the process would stop the new one at once.
        Application.quit = false;
        GameObject cam = Place("Main Camera", new Vector3(0, 0, -10));
        cam.AddComponent<Camera>();

        // Index f holds the template with f + 2 doors, so the four templates are Floor2 to Floor5
        // with 2 to 5 doors.
        GameObject[] floorObjects = new GameObject[4];
        for (int f = 0; f < floorObjects.Length; f++)
        {
            floorObjects[f] = new GameObject("Floor" + (f + 2));
            floorObjects[f].AddComponent<FloorInfo>();
            for (int d = 0; d < f + 2; d++)
            {
                // Doors sit 2 units apart, centred on x = 0. With three doors (f = 1), (f + 1) /
                // 2f is 1, so d = 0, 1, 2 gives x = -2, 0, 2. With two doors (f = 0), the offset
                // is 0.5, so x = -1 and 1.
                GameObject door = Place("Door" + (d + 1), new Vector3((d - (f + 1) / 2f) * 2, 0, 0), floorObjects[f]);
                door.AddComponent<Door>();
                // This box, not the door's look, is what Physics.Raycast finds when a tap is
                // turned into a ray from the camera.
                door.AddComponent<BoxCollider>().size = new Vector3(1.5f, 3, 0.2f);
            }
            // The doors are already children here, so Prefab takes the floor and all its doors out
            // of the scene. They get no messages or hits until Instantiate clones them.
            Engine.Prefab(floorObjects[f]);
        }

        FloorManager manager = new GameObject("FloorManager").AddComponent<FloorManager>();
        manager.floorObjects = floorObjects;
        manager.Doors2Constraint = 5;
        manager.Doors3Constraint = 10;
        manager.Doors4Constraint = 15;
        manager.Doors5Constraint = 20;
        manager.X_Floors = 3;
        manager.floors = new List<GameObject>();
        manager.player = Place("Player", new Vector3(0, 0, -3));
        manager.cam = cam;
        manager.sandParticles = new GameObject("SandParticles").AddComponent<ParticleSystem>();

        // The objects shown behind an opened door wait out of sight.
        DoorSpawner spawner = new GameObject("DoorSpawner").AddComponent<DoorSpawner>();
        spawner.gameOverDoors = new Transform[] { Hidden("Monster1").transform, Hidden("Monster2").transform };
        // Each monster gets an AudioSource whose clip carries the monster's own name.
        foreach (Transform monster in spawner.gameOverDoors)
            Sound(monster.gameObject, monster.name);
        spawner.upstairs = Hidden("Upstairs").transform;
        spawner.downstairs = Hidden("Downstairs").transform;
        spawner.deadEnd = Hidden("DeadEnd").transform;
        spawner.upstairsHole = Hidden("UpstairsHole").transform;

        GameObject sounds = new GameObject("SoundManager");
        SoundManager soundManager = sounds.AddComponent<SoundManager>();
        soundManager.bgMusic = Sound(sounds, "music");
        // A source with no clip writes nothing when played.
        soundManager.doorOpenClose = Sound(sounds, null);
        soundManager.gameOver = Sound(sounds, "gameOver");
        soundManager.doorTypeSound = Sound(sounds, null);
        soundManager.cameraShake = Sound(sounds, "cameraShake");
        // These fields are set by name through reflection. A name with no public field on
        // SoundManager makes GetField return null, and SetValue then throws and stops Build.
        foreach (string clip in new string[] { "doorOpen", "doorClose", "moveUp", "moveDown", "moveXFloors", "dropXFloors", "deadEnd", "dropToGround" })
            typeof(SoundManager).GetField(clip).SetValue(soundManager, new AudioClip { name = clip });

        GameObject ui = new GameObject("UI Root");
        gui = ui.AddComponent<GUIManager>();
        gui.PlayScreen = Place("PlayScreen", new Vector3(), ui);
        gui.GamePlayScreen = Place("GamePlayScreen", new Vector3(), ui);
        gui.OptionScreen = Place("OptionScreen", new Vector3(), ui);
        gui.GameOverScreen = Place("GameOverScreen", new Vector3(), ui);
        gui.GameCompleteScreen = Place("GameCompleteScreen", new Vector3(), ui);
        gui.LifeMeterSprites = new GameObject[] { Place("LifeMeter1", new Vector3(), gui.GamePlayScreen), Place("LifeMeter2", new Vector3(), gui.GamePlayScreen), Place("LifeMeter3", new Vector3(), gui.GamePlayScreen) };
        gui.Score = Label("Score", "0", ui);
        gui.BestScore = Label("BestScore", "0", ui);
        gui.CurrentFloor = Label("CurrentFloor", "0", gui.GamePlayScreen);
        gui.DoorInfo = Label("DoorInfo", "", gui.GamePlayScreen);
        // Screen lists only labels on active objects, so DoorInfo stays out of the output until
        // something shows it.
        gui.DoorInfo.gameObject.SetActive(false);
        gui.LivesText = Label("LivesText", "1", gui.GamePlayScreen);
        // These are one-element arrays; Screen reads only element 0 of the sprite array.
        gui.FloorMovementText = new UILabel[] { Label("FloorMovementText", "0", gui.GamePlayScreen) };
        gui.FloorMovementSprite = new UISprite[] { Place("FloorMovementSprite", new Vector3(), gui.GamePlayScreen).AddComponent<UISprite>() };
        gui.android_RateUrl = "https://example.com/store-page";
        gui.restoreButton = Label("RestoreButton", "Restore", gui.OptionScreen).gameObject;

        new GameObject("GUIScript").AddComponent<GUIScript>();
        GameObject ads = new GameObject("Ads");
        ads.AddComponent<Ads>();
        GameObject inApp = new GameObject("InApp");
        inApp.AddComponent<InApp>();
        new GameObject("StoreManager").AddComponent<StoreManager>();
        buttonTargets = new GameObject[] { ui, inApp, ads };

        // Load sends Awake and OnEnable in creation order. The first Frame then sends Start and
        // Update, and Settle lets any coroutine or Invoke started along the way finish.
        Engine.Load();
        Engine.Frame();
        Settle();
    }

    // Runs one command, then frames until nothing is pending, and returns what the screen shows.
    internal static string Command(string line)
    {
        string[] words = line.Trim().Split(' ');
        // A tap with no number, or with more than one word after it, falls through to the help
        // text.
        if (words[0] == "tap" && words.Length == 2)
        {
            FloorManager manager = FloorManager.instance;
            // This guard keeps floors[CurrentFloor] in range when no floor exists at that index.
            if (manager.CurrentFloor >= manager.floors.Count)
                return "no floor to tap on";
            Door[] doors = manager.floors[manager.CurrentFloor].GetComponent<FloorInfo>().doors;
            int n;
            // On a floor with 3 doors, "tap 4" or "tap x" returns "no door 4: this floor has doors
            // 1 to 3", and no frame runs.
            if (!int.TryParse(words[1], out n) || n < 1 || n > doors.Length)
                return "no door " + words[1] + ": this floor has doors 1 to " + doors.Length;
            // The touch lands on the door's projected screen point. The camera is at z = -10 and
            // the door at z = 0, so d.z = 10, and a door at x = 2 lands at 240 + 400 * 2 / 10 =
            // 320. The touch lasts one frame, because Frame clears the list.
            Input.touches.Add(new Touch { phase = TouchPhase.Began, position = Camera.main.WorldToScreenPoint(doors[n - 1].transform.position) });
        }
        else if (words[0] == "press" && words.Length == 2)
        {
            // A name that no component has does nothing, since Send returns null when no method is
            // found.
            foreach (GameObject target in buttonTargets)
                target.SendMessage(words[1]);
        }
        else if (words[0] == "escape" && words.Length == 1)
            Input.keys.Add(KeyCode.Escape);
        else
            return "commands: tap N, press NAME, escape";
        Engine.Frame();
        Settle();
        return Screen();
    }

    // Frames until no coroutine, Invoke or tween is pending, for ten minutes of game time at most.
    static void Settle()
    {
        // Ten minutes at 1/30 s a frame is at most 18000 frames. A coroutine or tween that never
        // ends stops the loop there and stays pending.
        for (float t = 0; (Engine.Busy || iTween.Count() > 0) && t < 600; t += Time.deltaTime)
            Engine.Frame();
    }

    /// <summary>
    /// Lists the active screens, every label on an active object with its color mark, the arrow
    /// sprite while playing, and how many life meter sprites are active.
    /// </summary>
    internal static string Screen()
    {
        string text = "";
        foreach (GameObject screen in new GameObject[] { gui.PlayScreen, gui.GamePlayScreen, gui.OptionScreen, gui.GameOverScreen, gui.GameCompleteScreen })
            if (screen.activeSelf)
                text += "screen: " + screen.name + "\n";
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
            text += "  " + label.name + ": " + label.text + (label.color.g == 1 && label.color.r == 0 ? " (green)" : label.color.r == 1 && label.color.g == 0 ? " (red)" : "") + "\n";
        if (gui.GamePlayScreen.activeSelf)
            text += "  arrow: " + gui.FloorMovementSprite[0].spriteName + "\n";
        int meter = 0;
        foreach (GameObject sprite in gui.LifeMeterSprites)
            if (sprite.activeSelf)
                meter++;
        FloorManager manager = FloorManager.instance;
        // Shows 0 doors when CurrentFloor is past the end of the floor list.
        int doors = manager.CurrentFloor < manager.floors.Count ? manager.floors[manager.CurrentFloor].GetComponent<FloorInfo>().doors.Length : 0;
        return text + "life meter: " + meter + " of 3, doors on this floor: " + doors;
    }

    /// <summary>
    /// The parent is set before the position, so the position given is a world position.
    /// </summary>
    static GameObject Place(string name, Vector3 position, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// Placed at y = -100, below the camera's view.
    /// </summary>
    static GameObject Hidden(string name)
    {
        return Place(name, new Vector3(0, -100, 0));
    }

    static AudioSource Sound(GameObject go, string clip)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        if (clip != null)
            source.clip = new AudioClip { name = clip };
        return source;
    }

    static UILabel Label(string name, string text, GameObject parent)
    {
        UILabel label = Place(name, new Vector3(), parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }
}
