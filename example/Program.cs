// The start: does what Unity would do for the game's scripts and no more. It builds each scene as
// its scene file would, loads MainMenu, and reads one command a line (see README.md).
using System;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Runs commands until one of them quits or input ends. At the end of input it calls
    /// Application.Quit itself, which saves PlayerPrefs, so a run fed from a file keeps its
    /// progress just as a quit command would.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        // HasQuit is tested before ReadLine, so no line after a quitting command is read.
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
            Command(line);
        if (!Engine.HasQuit)
            Application.Quit();
    }

    /// <summary>Registers the scenes in build order and loads MainMenu.</summary>
    public static void Start()
    {
        // The levels take build indices 2 to 11, after MainMenu and LevelSelection: level3, for
        // example, is index 4. All ten are built by the same Level method.
        var levels = Enumerable.Range(1, 10).Select(i => ("level" + i, (Action)Level));
        // Engine.Start loads index 0, so MainMenu is the first scene, and its first frame has run
        // before any command is read.
        Engine.Start(new[] { ("MainMenu", (Action)MainMenu), ("LevelSelection", LevelSelection) }.Concat(levels).ToArray());
    }

    public static void Command(string line)
    {
        // RemoveEmptyEntries turns a blank or all-space line into no words, so FirstOrDefault
        // gives null and the null case ignores the line.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only Level tags an object Player, so finish, fall and crash act only inside a level.
        // Elsewhere their guards fail and the word falls through to the handler search below.
        var player = Engine.Objects.FirstOrDefault(o => o.tag == "Player");
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "escape":
                Engine.Frame(KeyCode.Escape);
                return;
            // Runs whole frames until their summed FrameSeconds reaches the argument: "wait 1"
            // runs 16 frames of 1/16 s, "wait 0.1" runs 2, and zero or a negative number runs
            // none. A missing or unparsable number falls through to the handler search.
            case "wait" when words.Length == 2 && float.TryParse(words[1], out var seconds):
                for (float waited = 0; waited < seconds; waited += Engine.FrameSeconds)
                    Engine.Frame();
                return;
            case "finish" when player != null:
                // Level builds Finish and Ground along with the player, so Find finds them here.
                // Every script on Finish gets OnTriggerEnter with the player's collider, and the
                // frame after it lets scheduled work and any scene change run.
                Find("Finish").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
                Engine.Frame();
                return;
            case "fall" when player != null:
                Find("Ground").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
                Engine.Frame();
                return;
            case "crash" when player != null:
                // A crash reaches Ground as a collision carrying the player object, not as a
                // trigger with its collider.
                Find("Ground").SendMessage("OnCollisionEnter", new Collision(player));
                Engine.Frame();
                return;
            case "skip":
                // Only sets the flag and runs no frame; the next Unity Ads video shown reports
                // Skipped instead of Finished.
                Advertisement.closeNextEarly = true;
                return;
            case "show":
                Show();
                return;
            case "quit":
                Application.Quit();
                return;
        }
        // A button's handler: a public method without arguments of a script in the scene.
        var handler = Engine.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>())
            .Select(s => (script: s, method: s.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes)))
            .FirstOrDefault(h => h.method != null && words.Length == 1);
        // The search covers every object in scene order, inactive ones too, and takes the first
        // script whose own class declares a public, argument-free method named exactly like the
        // word. Inherited methods don't count, and a second word makes the command unknown.
        if (handler.method == null)
        {
            Console.WriteLine("unknown command: " + line);
            return;
        }
        // The frame after the handler runs Update and any coroutines the handler started. It also
        // performs any scene load the handler asked for, since loads wait for the end of a frame.
        handler.method.Invoke(handler.script, null);
        Engine.Frame();
    }

    /// <summary>
    /// Matches inactive objects too, and gives null when no object has that name.
    /// </summary>
    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    static void Show()
    {
        Console.WriteLine("in " + Application.loadedLevelName + ":");
        // Lists active objects only, so the children of a hidden panel are left out. A button
        // shows its sprite's name, and [locked] when it isn't interactable.
        foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            var text = o.GetComponent<Text>();
            var button = o.GetComponent<Button>();
            Console.WriteLine("  " + o.name + (text != null ? " \"" + text.text + "\"" : "")
                + (button?.image.sprite != null ? " (" + button.image.sprite.name + ")" : "")
                + (button?.interactable == false ? " [locked]" : ""));
        }
    }

    /// <summary>
    /// The new object joins the scene being built, since a GameObject registers itself with Engine
    /// when it is created.
    /// </summary>
    static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Gives each unset public or [SerializeField] field of a script what the scene would: a new
    /// object named after the field, an empty string or array.
    /// </summary>
    static T Fill<T>(T script)
    {
        // Skips every field that already holds a value, so a field set before Fill keeps it.
        // Value-type fields are never null and so are always skipped, and a reference type not
        // listed below stays null.
        foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (field.GetValue(script) != null || !(field.IsPublic || field.IsDefined(typeof(SerializeField))))
                continue;
            var type = field.FieldType;
            field.SetValue(script, type == typeof(GameObject) ? new GameObject(field.Name)
                : typeof(Component).IsAssignableFrom(type) ? new GameObject(field.Name).AddComponent(type)
                : type == typeof(Sprite) ? new Sprite { name = field.Name }
                : type == typeof(string) ? ""
                : type.IsArray ? Array.CreateInstance(type.GetElementType(), 0)
                : null);
        }
        return script;
    }

    /// <summary>
    /// Reaches non-public instance fields only; a name that isn't one makes GetField give null, and
    /// the call then throws.
    /// </summary>
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    static void Sounds(int count)
    {
        var sounds = new GameObject("Sounds");
        for (int i = 0; i < count; i++)
            sounds.AddComponent<AudioSource>();
        // ad1 gets all count sources in the order they were added: one in MainMenu, two in a
        // level.
        sounds.AddComponent<SoundsController>().ad1 = sounds.GetComponents<AudioSource>();
    }

    static void MainMenu()
    {
        // Every id is non-empty, since the ad clients here fail to load on an empty one.
        var ads = Add<adInitialize>("AdInitialize");
        Set(ads, "BannerId", "admob-banner");
        Set(ads, "InterstitialId", "admob-interstitial");
        Set(ads, "unityid", "unity-game");
        Set(ads, "heyzappid", "heyzap-publisher");
        Set(ads, "admobRewardedVideo", "admob-rewarded");
        ads.adcolonyZoneID = "adcolony-zone";
        ads.adcolonyAppID = "adcolony-app";
        ads.smallNativeID = "admob-native-small";
        ads.mediumNativeID = "admob-native-medium";
        ads.largeNativeID = "admob-native-large";
        ads.smallNativePosition = AdPosition.Bottom;
        ads.mediumNativePosition = AdPosition.Center;
        ads.largeNativePosition = AdPosition.Center;

        var menu = Fill(Add<menuManager>("MenuManager"));
        // Parented under Menu, the panels go inactive along with it through activeInHierarchy.
        foreach (var panel in new[] { menu.MainMenu, menu.settingDialog, menu.closeDialog })
            panel.transform.parent = menu.Menu.transform;
        foreach (var selector in new[] { menu.TiltSelector, menu.ButtonSelector, menu.TiltSelected, menu.ButtonSelected })
            selector.transform.parent = menu.settingDialog.transform;
        // During a build Engine.Enable returns at once, so these SetActive calls run no scripts.
        // Objects left inactive get Awake and OnEnable only when they are activated later.
        menu.settingDialog.SetActive(false);
        menu.closeDialog.SetActive(false);
        menu.Menu.SetActive(false);
        menu.TiltSelected.SetActive(false);

        var options = Fill(Add<audio>("Options"));
        foreach (var button in new Component[] { options.musicButton, options.soundButton, options.vibrateButton, options.VibrationSelector.transform })
            button.transform.parent = menu.settingDialog.transform;
        Sounds(1);
    }

    static void LevelSelection()
    {
        var selection = Add<LevelSelection>("LevelSelection");
        // Set before Fill, which would otherwise give an empty array; the ten selectors match the
        // ten levels.
        selection.LevelSelector = Enumerable.Range(1, 10).Select(i => new GameObject("LevelSelector" + i)).ToArray();
        Fill(selection);
        selection.l1.SetActive(false);
        // Range(2, 9) yields 2 to 10, so every level button except Level1 starts locked. Each
        // button is reached through its field name.
        foreach (var level in Enumerable.Range(2, 9))
            ((Button)typeof(LevelSelection).GetField("Level" + level).GetValue(selection)).interactable = false;
        selection.LordingPanel.SetActive(false);
    }

    /// <summary>level1 .. level10: one layout with its own name.</summary>
    static void Level()
    {
        var manager = Fill(Add<game_Manager>("GameManager"));
        manager.gameObject.tag = "GamePlayManger";
        foreach (var panel in new[] { manager.pauseDialog, manager.levelCompletePanel, manager.levelFailedPanel, manager.RewardPanel, manager.RewardCancelPanel })
            panel.SetActive(false);
        // Under RewardPanel, the loading text is visible only while that panel is active.
        manager.loading_text.transform.parent = manager.RewardPanel.transform;
        var timer = Add<Timer>("Timer");
        // Set before Fill, so Fill keeps it instead of giving gameManager a new empty object.
        timer.gameManager = manager.gameObject;
        timer.gameTime = 120;
        Fill(timer);
        foreach (var widget in new[] { manager.HandleControl, manager.ButtonSelector, manager.TiltSelector, manager.BrakeHandle, manager.BrakeTilt, timer.mins.gameObject, timer.secs.gameObject })
            widget.transform.parent = manager.mainCanvas.transform;
        // The chained assignment gives mainPosition and the main camera the same position.
        manager.mainPosition.position = manager.mainCam.transform.position = new Vector3(0, 2, -5);
        manager.innerCam.position = new Vector3(0, 1.2f, 0.3f);
        manager.rightCam.position = new Vector3(2, 1, 0);
        manager.leftCam.position = new Vector3(-2, 1, 0);

        // The Player is built around its Collider, which the finish and fall commands pass on.
        var player = Add<Collider>("Player").gameObject;
        player.tag = "Player";
        // BikeControl isn't filled, so its engine sounds are set here; BikeAnimation.GiveReward
        // sets their volume back to 1.
        player.AddComponent<BikeControl>().bikeSounds = new BikeControl.BikeSounds { LowEngine = Add<AudioSource>("LowEngine"), HighEngine = Add<AudioSource>("HighEngine") };
        player.AddComponent<BikeAnimation>();
        // Filling gives BikeCamera a BreathingSound object, which BikeAnimation.GiveReward
        // activates.
        Fill(Add<BikeCamera>("BikeCamera"));

        var finish = Add<destinationPoint>("Finish");
        // Set before Fill for the same reason as the timer's gameManager.
        finish.game_manager = manager.gameObject;
        Fill(finish);
        // Ground's scripts receive the messages sent by the fall and crash commands.
        Add<OnHitGround>("Ground");
        Sounds(2);

        var effect = Add<ParticleSystem>("Effect").gameObject;
        effect.AddComponent<CFX_AutoDestructShuriken>();
        effect.AddComponent<CFX_ShurikenThreadFix>();
        // As a child of Effect, Sparks counts in Effect's Play(true) and IsAlive(true).
        Add<ParticleSystem>("Sparks").transform.parent = effect.transform;
    }
}
