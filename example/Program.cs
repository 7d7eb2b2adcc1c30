// The start: a console program that plays the engine's part. It starts the game at the main menu, reads typed
// commands, passes on what the player does and runs frames, printing what the scripts log.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// A relative path, so the saved settings file is read from and written to the working
    /// directory and outlives the run.
    /// </summary>
    public const string PrefsFile = "PlayerPrefs.prefs";

    /// <summary>
    /// Run takes any reader and writer, so the same loop can be fed from a string or a file as well
    /// as the console.
    /// </summary>
    public static void Main() => Run(Console.In, Console.Out, PrefsFile);

    public static void Run(TextReader input, TextWriter output, string prefsFile)
    {
        // Set before anything else, so Flush and Show write to the same writer as the echoed
        // commands.
        Engine.Out = output;
        Engine.Start(Scenes.Names, Scenes.Build, prefsFile);
        // One frame lets the main menu's scripts get Awake and Start before the first command is
        // read.
        RunFrames(1);
        Engine.Flush();
        string line;
        // Reading ends at the end of input or as soon as a script calls Application.Quit.
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank line is skipped with no echo and no frame.
            if (words.Length == 0) continue;
            output.WriteLine("> " + line);
            // A bad command (a missing word, an unparsable number, an unknown name) is printed as
            // "? " and its message, and reading goes on. Exceptions inside script methods are
            // caught and logged by Engine.Call instead.
            try { Execute(words); }
            catch (Exception e) { output.WriteLine("? " + e.Message); }
            // Flushing after each command prints the logs of its frames right under its echo.
            Engine.Flush();
        }
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same whatever the machine's locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Execute(string[] words)
    {
        // Commands that act on the game run one frame afterwards. wait runs its seconds divided by
        // FrameTime, so "wait 0.5" gives 25 frames. show runs none.
        switch (words[0])
        {
            case "click": Click(words[1], words.Skip(2).Select(w => (object)int.Parse(w)).ToArray()); break;
            // Input.Down is cleared at the end of the next frame, so GetKeyDown sees the key in
            // exactly that one frame.
            case "key": Input.Down.Add(Enum.Parse<KeyCode>(words[1])); break;
            // Axes are never cleared per frame, so the value holds until another axis command
            // changes it, for example back to 0.
            case "axis": Input.Axes[words[1]] = Number(words[2]); break;
            case "tilt": Input.acceleration = new Vector3(Number(words[1]), 0, 0); break;
            case "enter": Touch(words[1], words[2], "OnTriggerEnter", false); break;
            case "exit": Touch(words[1], words[2], "OnTriggerExit", false); break;
            case "collide": Touch(words[1], words[2], "OnCollisionEnter", true); break;
            case "wait": RunFrames((int)Math.Round(Number(words[1]) / Engine.FrameTime)); return;
            case "show": Show(words.Length > 1 ? string.Join(" ", words.Skip(1)) : null); return;
            default: throw new ArgumentException("commands: click METHOD [NUMBER], key KEY, axis NAME VALUE, tilt X, enter A B, exit A B, collide A B, wait SECONDS, show [NAME]");
        }
        RunFrames(1);
    }

    /// <summary>Runs frames, and one more after a scene load so that the new scene starts before the next command.</summary>
    static void RunFrames(int count)
    {
        bool loaded = false;
        // Each iteration overwrites loaded, so only a load in the last counted frame earns the
        // extra frames. The while loop then keeps going as long as each frame loads another scene.
        for (int i = 0; i < count && !Engine.QuitRequested; i++) loaded = Engine.Frame();
        while (loaded && !Engine.QuitRequested) loaded = Engine.Frame();
    }

    /// <summary>
    /// With activeOnly false an inactive object can be found too. The first match in Engine.Objects
    /// order wins.
    /// </summary>
    static GameObject Find(string name, bool activeOnly = true) =>
        Engine.Objects.FirstOrDefault(o => o.name == name && (o.activeInHierarchy || !activeOnly))
        ?? throw new ArgumentException("no active object named " + name);

    /// <summary>A press of the on-screen button that calls this public method on an active script.</summary>
    static void Click(string method, object[] args)
    {
        // Objects are searched in Engine.Objects order, then components in order, and the first
        // enabled script with a public method of that name is used. If a type has overloads of
        // that name, GetMethod throws.
        var script = Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
            .FirstOrDefault(s => s.enabled && s.GetType().GetMethod(method) != null)
            ?? throw new ArgumentException("no button calls " + method);
        int numbers = script.GetType().GetMethod(method).GetParameters().Length;
        // Counting parameters here gives a clear message. Engine.Call passes no arguments at all
        // to a method without parameters.
        if (numbers != args.Length) throw new ArgumentException(method + " takes " + numbers + " number(s)");
        Engine.Call(script, method, args);
    }

    /// <summary>Two objects start to touch, part or hit: the scripts of each are told, with the other's collider.</summary>
    static void Touch(string first, string second, string message, bool collision)
    {
        var a = Find(first);
        var b = Find(second);
        // a is told about b first, then b about a. If a has no collider, a has already received
        // its message when the second round throws.
        foreach (var (self, other) in new[] { (a, b), (b, a) })
        {
            var collider = other.GetComponent<Collider>() ?? throw new ArgumentException(other.name + " has no collider");
            self.SendMessage(message, collision ? new Collision { collider = collider } : collider);
        }
    }

    static void Show(string name)
    {
        var output = Engine.Out;
        output.WriteLine($"scene {Engine.Scenes[Application.loadedLevel]}, timeScale {Time.timeScale}, audio paused {AudioListener.pause}");
        // Without a name, every root is printed, inactive ones included. With a name, the inactive
        // object can also be shown.
        var roots = name == null ? Engine.Objects.Where(o => o.transform.parent == null).ToArray() : new[] { Find(name, false) };
        foreach (var root in roots) ShowTree(root.transform, "");
        output.WriteLine("prefs: " + string.Join(" ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
        // Every public static field of GamePlayValues is cast to bool, so each one must be a bool.
        // Only the true ones are listed.
        output.WriteLine("flags: " + string.Join(" ", typeof(GamePlayValues).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(f => (bool)f.GetValue(null)).Select(f => f.Name)));
    }

    static void ShowTree(Transform transform, string indent)
    {
        var o = transform.gameObject;
        var text = o.GetComponent<Text>();
        var disabled = o.GetComponents<Behaviour>().Where(b => !b.enabled).Select(b => b.GetType().Name).ToArray();
        // Printing activeSelf shows a child as on even under an inactive parent. The position is
        // the world position.
        Engine.Out.WriteLine($"{indent}{o.name} [{(o.activeSelf ? "on" : "off")}] {transform.position}"
            + (text ? $" \"{text.text}\"" : "") + (disabled.Length > 0 ? " disabled: " + string.Join(", ", disabled) : ""));
        // Each level of children is indented two more spaces.
        for (int i = 0; i < transform.childCount; i++) ShowTree(transform.GetChild(i), indent + "  ");
    }
}
