// The player's part: loads scene 0, runs frames, reads commands and prints the screen.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Register puts Scene.Build at index 0 of EngineHost.Scenes before scene 0 is loaded, then one
    /// second of frames runs so the scene's start-up code has run before the first screen is
    /// printed.
    /// </summary>
    public static void Start()
    {
        Scene.Register();
        EngineHost.LoadScene(0);
        EngineHost.Run(1);
    }

    /// <summary>
    /// Invariant culture makes "2.5" parse the same on any locale; bad input throws, and Execute
    /// reports it.
    /// </summary>
    static float F(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Returns the button only when the object is active in the hierarchy and the button is enabled
    /// and interactable, otherwise null.
    /// </summary>
    static Button Clickable(GameObject o)
    {
        Button b = o.activeInHierarchy ? o.GetComponent<Button>() : null;
        return b != null && b.enabled && b.interactable ? b : null;
    }

    static void Say(object found, string message)
    {
        System.Console.Write(found == null ? message + "\n" : "");
    }

    /// <summary>
    /// A line with too few words for its command falls through to the help text; every line but
    /// quit, even an empty, unknown or failing one, is followed by one second of frames, and the
    /// result turns false once the host has seen a quit.
    /// </summary>
    public static bool Execute(string line)
    {
        string[] a = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        string c = a.Length == 0 ? "" : a[0];
        if (c == "quit")
        {
            return false;
        }
        try
        {
            if (c == "click" && a.Length > 1)
            {
                // Several objects can share a name, such as the Restart and Menu buttons of the
                // pause and game-over screens, so the first clickable one in host order is taken.
                Button b = EngineHost.Objects.Where(o => o.name == a[1]).Select(Clickable).FirstOrDefault(x => x != null);
                Say(b, "no button to click: " + a[1]);
                b?.onClick.Invoke();
            }
            else if (c == "key" && a.Length > 1)
            {
                EngineHost.PressKey(System.Enum.Parse<KeyCode>(a[1], true));
            }
            else if (c == "drag" && a.Length > 2)
            {
                EngineHost.Drag(F(a[1]), F(a[2]));
            }
            else if (c == "send" && a.Length > 2)
            {
                GameObject o = GameObject.Find(a[1]);
                Say(o, "no active object: " + a[1]);
                o?.SendMessage(a[2], a.Length > 3 ? a[3] : null);
            }
            else if (c == "wait" && a.Length > 1)
            {
                EngineHost.Run(F(a[1]));
            }
            else if (c != "")
            {
                System.Console.WriteLine("commands: click NAME | key NAME | drag DX DY | send OBJECT METHOD [ARG] | wait SECONDS | quit");
            }
        }
        catch (System.Exception e)
        {
            EngineHost.Report(e);
        }
        EngineHost.Run(1);
        return !EngineHost.QuitCalled;
    }

    public static string ScreenText()
    {
        string s = "";
        foreach (GameObject o in EngineHost.Objects.Where(o => o.activeInHierarchy))
        {
            Text t = o.GetComponent<Text>();
            Image i = o.GetComponent<Image>();
            s += t != null && t.enabled && !string.IsNullOrEmpty(t.text) ? o.name + ": " + t.text + "\n" : "";
            s += i != null && i.enabled && i.sprite != null ? o.name + ": " + i.sprite.name + "\n" : "";
        }
        // The last line always starts with "buttons: ", and Distinct lists a shared name once.
        return s + "buttons: " + string.Join(", ", EngineHost.Objects.Where(o => Clickable(o) != null).Select(o => o.name).Distinct());
    }

    public static void Main()
    {
        Start();
        System.Console.WriteLine(ScreenText());
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            System.Console.WriteLine("> " + line);
            if (!Execute(line))
            {
                break;
            }
            System.Console.WriteLine(ScreenText());
        }
        // Saving after the loop keeps the prefs whether input ends or quit is typed.
        PlayerPrefs.Save();
    }
}
