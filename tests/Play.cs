using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example afresh, as a player starts the game, and types the commands.</summary>
static class Play
{
    public const string Level1 = "click OnPlayClick\nclick OnLevelClick 1\nclick OnNextClick\n";
    public const string Park = "enter Player Front\nenter Player Back\nenter Player Right\nenter Player Left\n";

    // The GamePlayValues flags as a fresh start has them, since statics outlive a run.
    static readonly Dictionary<FieldInfo, object> flags =
        typeof(GamePlayValues).GetFields(BindingFlags.Public | BindingFlags.Static).ToDictionary(f => f, f => f.GetValue(null));

    /// <summary>Runs the commands on a fresh start, with saved settings as "key=value" lines; returns all it printed.</summary>
    public static string Run(string commands, params string[] savedPrefs)
    {
        foreach (var flag in flags) flag.Key.SetValue(null, flag.Value);
        var prefs = Path.GetTempFileName();
        File.WriteAllLines(prefs, savedPrefs);
        var output = new StringWriter();
        Program.Run(new StringReader(commands), output, prefs);
        File.Delete(prefs);
        return output.ToString();
    }

    /// <summary>What the last typed command, or the last one that starts with the given text, printed onward.</summary>
    public static string Last(string output, string command = "") => output.Substring(output.LastIndexOf("\n> " + command));

    public static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
}
