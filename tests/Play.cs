// Test helpers: each test starts the game afresh in the example's scenes and plays it as a player
// and the engine would.
using System.IO;
using System.Linq;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-tests", "prefs.txt");
    /// <summary>
    /// Set after the first Start, so the scenes are registered only once per test run even though
    /// every test calls Start.
    /// </summary>
    static bool registered;

    // Loads a scene with empty prefs; the prefs a test sets first are kept.
    public static void Start(int scene, System.Action prefs = null)
    {
        // The folder has to exist before EngineHost.Reset is given the prefs path inside it.
        Directory.CreateDirectory(Path.GetDirectoryName(Prefs));
        EngineHost.Reset(Prefs);
        // Static fields keep their values from one test to the next, so they are cleared here to
        // make each test begin like a fresh launch.
        MainMenuController.isGPtoMM = MainMenuController.isGPtoLS = false;
        RewardedAdManager.isAdAvailable = false;
        if (!registered)
        {
            Scenes.Register();
            registered = true;
        }
        // Runs after the reset and before the scene loads, so the scene's scripts see these prefs
        // from their first frame.
        prefs?.Invoke();
        EngineHost.LoadScene(scene);
        EngineHost.RunFrames(1);
    }

    // A level played past its intro.
    public static void Level(int level = 1, System.Action prefs = null)
    {
        Start(level, prefs);
        // 5.5 seconds of play to get past the level's intro.
        Run(5.5f);
    }

    public static void Run(float seconds)
    {
        EngineHost.RunSeconds(seconds);
    }

    public static GameObject Obj(string name)
    {
        // The g check skips destroyed objects. First throws when no live object has the name.
        return EngineHost.SceneObjects.First(g => g && g.name == name);
    }

    public static T Get<T>(string name) where T : Component
    {
        return Obj(name).GetComponent<T>();
    }

    public static bool Shown(string name)
    {
        // Uses activeInHierarchy, so a child under a hidden parent counts as not shown.
        return EngineHost.SceneObjects.Any(g => g && g.name == name && g.activeInHierarchy);
    }

    public static void Press(string name)
    {
        // Only active objects are searched, so a hidden object with the same name is skipped. The
        // assert fails the test when a player couldn't click the button.
        Button b = EngineHost.SceneObjects.First(g => g && g.name == name && g.activeInHierarchy).GetComponent<Button>();
        Assert.True(b.interactable, name + " is not interactable");
        b.onClick.Invoke();
        EngineHost.RunFrames(1);
    }

    public static void Send(string name, string message, object value = null)
    {
        // With no value, the message is sent without an argument.
        if (value == null)
        {
            Obj(name).SendMessage(message);
        }
        else
        {
            Obj(name).SendMessage(message, value);
        }
        EngineHost.RunFrames(1);
    }

    // Walks the player (or any object) to a place; the contacts follow on the next step.
    public static void MoveTo(string name, Vector3 place)
    {
        Obj(name).transform.position = place;
        EngineHost.RunFrames(2);
    }

    public static void MoveTo(string name, string to)
    {
        MoveTo(name, Obj(to).transform.position);
    }

    public static string Text(string name)
    {
        return Get<Text>(name).text;
    }

    public static bool Logged(string line)
    {
        return EngineHost.Log.Contains(line);
    }

    public static GameManager GM => Get<GameManager>("GameManager");
    public static PlayerScript PS => Get<PlayerScript>("Player");
    public static vTopDownController Player => Get<vTopDownController>("Player");
    public static EnemyAI_Alternate Enemy(string name) => Get<EnemyAI_Alternate>(name);
    public static int Health(string name) => Get<HealthManager>(name).health;
}
