// The start: does the engine player's part. It registers the scene builders, loads scene 0 and
// runs frames of 0.02 s, reading typed commands until standard input ends or the game quits.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Start
{
    /// <summary>
    /// Each frame stands for 0.02 s, which is 50 frames a second.
    /// </summary>
    public const float Step = 0.02f;

    /// <summary>Loads scene 0 and runs its first frame.</summary>
    public static void Launch()
    {
        // Builders are registered before any load, because Frame looks up the pending index among
        // them.
        SceneManager.Register(0, Scenes.Menu);
        SceneManager.Register(1, Scenes.Level);
        Input.ResetInputAxes();
        TouchControlsKit.InputManager.SetAxes("SteeringWheel0", 0, 0);
        // LoadLevel only marks scene 0 as pending; the Frame call below builds it and runs its
        // Awake and Start.
        Application.LoadLevel(0);
        SceneManager.Frame(Step);
    }

    /// <summary>Any object of the loaded scene, on or off.</summary>
    public static GameObject Find(string name) => SceneManager.Objects.FirstOrDefault(o => o.name == name);

    public static void Wait(float seconds)
    {
        // The frame count is seconds / Step, rounded: wait 1 runs 50 frames and a negative time
        // runs none. Each frame advances game time by Step times timeScale.
        for (int i = 0; i < Math.Round(seconds / Step); i++) SceneManager.Frame(Step);
    }

    /// <summary>Runs one typed command; all but show and prefs then run a frame.</summary>
    public static void Do(string line)
    {
        // Extra spaces are dropped. An empty line leaves command empty and falls through to the
        // usage text.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault() ?? "";
        string name = words.Length > 1 ? words[1] : "";
        // The number is always taken from the last word, with a dot as the decimal point: "axis
        // Horizontal 0.5" gives 0.5 and "wheel 1" gives 1.
        bool isNumber = float.TryParse(words.LastOrDefault(), NumberStyles.Float, CultureInfo.InvariantCulture, out float number);
        GameObject found = Find(name);
        if (!isNumber && (command == "axis" || command == "wheel" || command == "wait"))
        {
            Console.WriteLine("Usage: axis NAME VALUE, wheel VALUE, wait SECONDS.");
            return;
        }
        switch (command)
        {
            case "click":
                var buttons = Scenes.Buttons.Where(b => b.handler == name).ToList();
                // A handler may have several buttons, and the first one on screen is used. When
                // none is on screen, shown is the default tuple, whose button is null.
                var shown = buttons.FirstOrDefault(b => b.button.activeInHierarchy);
                if (shown.button == null)
                {
                    Console.WriteLine(buttons.Count == 0 ? "No button " + name + " in this scene." : name + " is not on screen.");
                    return;
                }
                shown.target.SendMessage(name);
                break;
            case "key":
                // The name must match a KeyCode member exactly, in the same case; a number also
                // parses.
                if (!Enum.TryParse(name, out KeyCode key))
                {
                    Console.WriteLine("Keys: " + string.Join(", ", Enum.GetNames<KeyCode>()));
                    return;
                }
                // The key counts as pressed only in the frame run at the end of this command.
                Input.PressKey(key);
                break;
            case "axis":
                Input.SetAxis(name, number);
                break;
            case "wheel":
                GameObject wheel = Find("SteeringWheel");
                // Only the level scene has a SteeringWheel. It must be active in the hierarchy and
                // have its Image enabled.
                if (wheel == null || !wheel.activeInHierarchy || !wheel.GetComponent<UnityEngine.UI.Image>().enabled)
                {
                    Console.WriteLine("The steering wheel is not on screen.");
                    return;
                }
                TouchControlsKit.InputManager.SetAxes("SteeringWheel0", number, 0);
                break;
            case "enter":
            case "exit":
                GameObject bus = GameObject.FindGameObjectsWithTag("Bus").FirstOrDefault();
                if (found == null || bus == null)
                {
                    Console.WriteLine(bus == null ? "No bus in this scene." : "No object " + name + ".");
                    return;
                }
                // The bus is moved even when the object is off and no trigger message follows.
                bus.transform.position = found.transform.position;
                // The physics reports a trigger only while its object is on and its collider enabled.
                if (found.activeInHierarchy && found.GetComponent<Collider>()?.enabled == true)
                {
                    // Each active collider on the bus or its children gets its own message. In the
                    // level scene that is six: the bus's box, the four wheels and BusFront.
                    foreach (Collider col in bus.GetComponentsInChildren<Collider>())
                    {
                        found.SendMessage(command == "enter" ? "OnTriggerEnter" : "OnTriggerExit", col);
                    }
                }
                break;
            case "wait":
                // Wait runs its own frames, so no extra frame follows.
                Wait(number);
                return;
            case "show":
                if (found == null)
                {
                    Console.WriteLine("No object " + name + ".");
                    return;
                }
                Console.WriteLine(found.name + ": " + (found.activeInHierarchy ? "on" : "off") + " at " + found.transform.position);
                foreach (Component component in found.GetComponents<Component>())
                {
                    Console.WriteLine("  " + component.GetType().Name + ": " + component);
                }
                return;
            case "prefs":
                Console.WriteLine(string.Join(", ", PlayerPrefs.All.Select(p => p.Key + " " + p.Value)));
                return;
            default:
                Console.WriteLine("Commands: click NAME, key NAME, axis NAME VALUE, wheel VALUE, enter NAME, exit NAME, wait SECONDS, show NAME, prefs.");
                return;
        }
        // Click, key, axis, wheel, enter and exit end with a frame, which also clears a pressed
        // key.
        SceneManager.Frame(Step);
    }

    static void Main()
    {
        bool quit = false;
        // Application.Quit raises quitting, which ends the loop before the next line is read.
        Application.quitting += () => quit = true;
        PlayerPrefs.Open(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
        Launch();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }
}
