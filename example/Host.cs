/*
 * Drives the stubbed engine from the console: Boot registers three scene builders in Engine.Scenes
 * and loads the splash scene, then Main echoes each input line, hands it to Run and prints a
 * Status line after it. The builders only create objects and set fields, while the engine calls
 * Awake on load and Start and Update in frames. Run turns a line into timed frames, a trigger
 * message between two named objects, or a call to a button method of a live scene component.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Does the engine's part: builds the scenes' objects, runs frames and takes README.md's commands.
public static class Host
{
    static void Main()
    {
        Boot();
        Console.WriteLine(Status());
        for (string line; (line = Console.ReadLine()) != null; Console.WriteLine(Status()))
        {
            Console.WriteLine("> " + line);
            Run(line.Trim());
        }
    }

    public static void Boot()
    {
        Engine.Scenes["SplashScene"] = SplashScene;
        Engine.Scenes["MainMenu"] = MainMenu;
        Engine.Scenes["GamePlay"] = GamePlay;
        // Clearing Objects before loading lets Boot start again from nothing, kept objects
        // included, but PlayerPrefs is not reset here.
        Engine.Objects.Clear();
        Time.timeScale = 1;
        Engine.Load("SplashScene");
    }

    public static void SplashScene()
    {
        new GameObject("SplashManager").AddComponent<SplashManager>();
        GameObject sound = new GameObject("SoundManager");
        SoundManager manager = sound.AddComponent<SoundManager>();
        sound.AddComponent<AudioSource>();
        manager.BgSound = sound.AddComponent<AudioSource>();
        manager.BgSound.clip = new AudioClip { name = "music" };
        manager.ButtonClickedSound = new AudioClip { name = "click" };
        manager.LevelCOmpleteSound = new AudioClip { name = "level complete" };
        manager.LevelFailSound = new AudioClip { name = "level fail" };
        GameObject services = new GameObject("Services");
        services.AddComponent<AdsManager>();
        services.AddComponent<PluginManager>();
        services.AddComponent<IAPManager>().nonConsumableProduct = new[] { "noads" };
        services.AddComponent<LeaderBoardSubmit>();
        // Marked kept, Services survives every later Engine.Load, and Run never picks its methods
        // as commands.
        GameObject.DontDestroyOnLoad(services);
    }

    public static void MainMenu()
    {
        new GameObject("MainMenuManager").AddComponent<MainMenuManager>().LoadingImage = Screen("LoadingImage");
        new GameObject("GameCenter").AddComponent<KTGameCenter>();
    }

    public static void GamePlay()
    {
        GamePlayUi ui = new GameObject("GamePlayUi").AddComponent<GamePlayUi>();
        ui.PauseImage = Screen("PauseImage");
        ui.LevelCompleteImage = Screen("LevelCompleteImage");
        ui.LevelFailImage = Screen("LevelFailImage");
        ui.ObjectiveImage = Screen("ObjectiveImage");
        ui.loadingImage = Screen("LoadingImage");
        ui.TimerText = new GameObject("TimerText").AddComponent<Text>();
        // IntroArrow1 starts visible with its own Image, while IntroArrow2 starts as a hidden
        // screen.
        ui.introArrows = new[] { new GameObject("IntroArrow1"), Screen("IntroArrow2").gameObject };
        ui.introArrows[0].AddComponent<Image>();
        ui.PlayerSpawnPoints = new[] { new GameObject("Spawn1"), new GameObject("Spawn2") };
        ui.PlayerSpawnPoints[0].transform.position = new Vector3(5, 0, 5);
        ui.PlayerSpawnPoints[1].transform.position = new Vector3(-5, 0, 5);
        ui.FpsCamera = new GameObject("FpsCamera");
        ui.PlayerControls = new GameObject("PlayerControls");
        ui.playerObj = new GameObject("FPS Player") { tag = "FpsPlayer" };
        ui.playerObj.AddComponent<FPSPlayer>().hitPoints = 100;
        ui.playerObj.AddComponent<InputControl>();
        ui.playerObj.AddComponent<Rigidbody>();
        ui.playerObj.AddComponent<Collider>();
        new GameObject("HealthText(Clone)").AddComponent<GUIText>();
        new GameObject("HealthText2").AddComponent<GUIText>();
        ui.enemy1 = Enemy("Enemy");
        ui.InstantiateGameObject = Enemy("EnemyTemplate");
        // The template stays inactive, so Engine.Load gives it no Awake, frames give it no Start
        // or Update, and Find does not return it.
        ui.InstantiateGameObject.activeSelf = false;
        new GameObject("Sniper") { tag = "FpsEnemy" };
        GameObject barrel = new GameObject("Barrel") { tag = "Wood" };
        barrel.transform.parent = new GameObject("Barrels").transform;
        barrel.AddComponent<OnTrigger>().number = 1;
        barrel.AddComponent<AudioSource>().clip = new AudioClip { name = "barrel fall" };
        new GameObject("Ground") { tag = "Ground" }.AddComponent<Collider>();
        new GameObject("Zone").AddComponent<PlayerDetection123>();
        new GameObject("TimeManager").AddComponent<TimeManager>().Minute = 1;
    }

    /// <summary>
    /// Screens start inactive, so GameObject.Find and Status skip them until the game code
    /// activates them.
    /// </summary>
    static Image Screen(string name) => new GameObject(name) { activeSelf = false }.AddComponent<Image>();

    static GameObject Enemy(string name)
    {
        GameObject enemy = new GameObject(name) { tag = "Flesh" };
        enemy.AddComponent<AI>();
        enemy.AddComponent<Animation>();
        enemy.AddComponent<Collider>();
        return enemy;
    }

    public static void Run(string line)
    {
        // At most three parts, so the last keeps its spaces: "enter Barrel FPS Player" gives the
        // object Barrel and the collider of FPS Player.
        string[] words = line.Split(' ', 3);
        GameObject a = GameObject.Find(words.ElementAtOrDefault(1) ?? "");
        Collider b = GameObject.Find(words.ElementAtOrDefault(2) ?? "")?.GetComponent<Collider>();
        // A button is a public parameterless method named exactly as the whole line and declared
        // by the component's own class, searched on active objects that are not kept, so inherited
        // methods never match.
        MonoBehaviour button = Engine.Live().Where(o => !o.kept).SelectMany(o => o.components).OfType<MonoBehaviour>()
            .FirstOrDefault(m => m.GetType().GetMethod(line, Type.EmptyTypes)?.DeclaringType == m.GetType());
        if (words[0] == "wait" && float.TryParse(words.ElementAtOrDefault(1), CultureInfo.InvariantCulture, out float seconds))
        {
            // Each second is 50 frames of 0.02 s, rounded: "wait 0.04" runs 2 frames and "wait
            // 5.1" runs 255, and the engine scales each step by timeScale.
            for (int i = 0; i < Math.Round(seconds * 50); i++)
            {
                Engine.Frame(0.02f);
            }
        }
        else if (words[0] is "enter" or "stay" && a != null && b != null)
        {
            // Reached only when both objects are found and the second one has a Collider, and
            // every MonoBehaviour on the first object gets the message.
            a.SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerStay", b);
        }
        else if (button != null)
        {
            button.GetType().GetMethod(line).Invoke(button, null);
        }
        else
        {
            Console.WriteLine("unknown command: " + line);
        }
    }

    public static string Status()
    {
        // Screens are active objects carrying an Image, so a Screen is listed only once the game
        // activates it, while IntroArrow1 is listed from the start.
        string status = "[" + Application.loadedLevelName + "] timeScale " + Time.timeScale + " screens: "
            + string.Join(", ", Engine.Live().Where(o => o.GetComponent<Image>() != null).Select(o => o.name));
        GamePlayUi ui = GameObject.FindObjectOfType<GamePlayUi>();
        if (ui != null)
        {
            InputControl input = ui.playerObj.GetComponent<InputControl>();
            // The level comes from PlayerPrefs, not the UI, and a timer colour with zero green is
            // marked red.
            status += " | level " + PlayerPrefs.GetInt("LevelSelected") + " timer " + ui.TimerText.text + (ui.TimerText.color.g == 0 ? " (red)" : "")
                + " hp " + ui.playerObj.GetComponent<FPSPlayer>().hitPoints + " sprint " + input.sprintHold + " crouch " + input.crouchHold;
        }
        return status;
    }
}
