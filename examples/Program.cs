// The example host: registers the scenes, loads scene 0 and turns typed lines into what a player
// and the engine would do.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Main routes the host's echo output to the console, registers the scenes, loads scene 0 and
    /// advances one frame before printing the command list. It then reads commands until input
    /// ends, a quit is requested through the host, or "quit" is typed.
    /// </summary>
    public static void Main()
    {
        EngineHost.Echo = Console.WriteLine;
        Scenes.Register();
        EngineHost.LoadScene(0);
        EngineHost.RunFrames(1);
        Console.WriteLine("Commands: press <button> [n] | run <seconds> | key <key> | move <object> <to object> | send <object> <method> [value] | show | quit");
        string line;
        // QuitRequested is tested before ReadLine, so a quit raised by the previous command ends
        // the loop without waiting for another line. A null from ReadLine at end of input also
        // ends it.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Empty entries are dropped, so repeated spaces collapse: "press  Play" gives the two
            // words "press" and "Play".
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                Run(w);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }
    }

    static void Run(string[] w)
    {
        if (w.Length == 0)
        {
            return;
        }
        switch (w[0])
        {
            // "press Restart 1" keeps the active objects named Restart, in SceneObjects order,
            // that carry a Button, and takes the second of them. If there are fewer,
            // ElementAtOrDefault gives null and the !b test reports it.
            case "press":
                // A tap on an active button: its onClick, if it is interactable.
                Button b = Active(w[1]).Select(g => g.GetComponent<Button>()).Where(x => x).ElementAtOrDefault(w.Length > 2 ? int.Parse(w[2]) : 0);
                if (!b || !b.interactable)
                {
                    Console.WriteLine("No usable button " + w[1]);
                    return;
                }
                b.onClick.Invoke();
                EngineHost.RunFrames(1);
                break;
            case "run":
                EngineHost.RunSeconds(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "key":
                // The key name is matched ignoring case, so "key escape" gives KeyCode.Escape; an
                // unknown name throws.
                EngineHost.PressKey(Enum.Parse<KeyCode>(w[1], true));
                EngineHost.RunFrames(1);
                break;
            // Find runs on the moved object first and then on the place. If either name has no
            // active object it throws before the assignment, so nothing moves.
            case "move":
                // What walking there does: the contacts follow on the next step, what they show starts on the one after.
                // The rest of the line names the place, which may hold spaces.
                Find(w[1]).transform.position = Find(string.Join(" ", w.Skip(2))).transform.position;
                EngineHost.RunFrames(2);
                break;
            case "send":
                // What an animation event or the inspector delivers.
                GameObject target = Find(w[1]);
                // Only a fourth word is passed on, converted by Value; any words after it are
                // ignored.
                if (w.Length > 3)
                {
                    target.SendMessage(w[2], Value(w[3]));
                }
                else
                {
                    target.SendMessage(w[2]);
                }
                EngineHost.RunFrames(1);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("Unknown command " + w[0]);
                break;
        }
    }

    static GameObject[] Active(string name)
    {
        // Objects must still exist (Unity's bool test), be active in the hierarchy and match the
        // name exactly. Several can share a name, as the three Restart buttons do.
        return EngineHost.SceneObjects.Where(g => g && g.activeInHierarchy && g.name == name).ToArray();
    }

    static GameObject Find(string name)
    {
        return Active(name).FirstOrDefault() ?? throw new Exception("No active object " + name);
    }

    static object Value(string s)
    {
        // The order decides the type: "3" becomes an int, "0.5" a float, "true" a bool, and
        // anything else stays a string.
        if (int.TryParse(s, out int i))
        {
            return i;
        }
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
        {
            return f;
        }
        if (bool.TryParse(s, out bool v))
        {
            return v;
        }
        return s;
    }

    static void Show()
    {
        // Show advances no frames. It lists the active objects that carry an EasyTween, the
        // interactable buttons, and every non-empty Text.
        GameObject[] shown = EngineHost.SceneObjects.Where(g => g && g.activeInHierarchy).ToArray();
        Console.WriteLine("Scene " + Application.loadedLevel + ", time scale " + Time.timeScale);
        Console.WriteLine("Panels: " + string.Join(", ", shown.Where(g => g.GetComponent<EasyTween>()).Select(g => g.name)));
        Console.WriteLine("Buttons: " + string.Join(", ", shown.Where(g => g.GetComponent<Button>() && g.GetComponent<Button>().interactable).Select(g => g.name)));
        foreach (Text t in shown.Select(g => g.GetComponent<Text>()).Where(t => t && t.text != ""))
        {
            Console.WriteLine("  " + t.name + ": " + t.text);
        }
    }
}
