using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Hosting;

/// <summary>
/// Starts the game as example/Play does, with a PlayerPrefs file of the test's own, and runs input scripts.
/// </summary>
public static class Host
{
    /// <summary>What the game printed since the last boot.</summary>
    public static readonly System.Text.StringBuilder Output = new System.Text.StringBuilder();

    public static string Boot(params string[] script)
    {
        Output.Clear();
        Environment.SetEnvironmentVariable("SYDER_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "syder-tests-" + Guid.NewGuid() + ".txt"));
        Environment.SetEnvironmentVariable("SYDER_LEADERBOARDS", Path.Combine(Path.GetTempPath(), "syder-tests-lb-" + Guid.NewGuid() + ".txt"));
        return Restart(script);
    }

    /// <summary>Starts again with the same PlayerPrefs file.</summary>
    public static string Restart(params string[] script)
    {
        EasingManager.removeAllEasings();
        ResetStatics();
        Player.Reset();
        Program.CreateScene();
        return Run(script);
    }

    static System.Collections.Generic.Dictionary<FieldInfo, object> _firstStatics;

    /// <summary>As a new run of the program finds them: the game's static fields back to the values they had before
    /// the first run (the pools, singletons and current views of the last run point to objects Reset takes away).
    /// Collections are left as they are.</summary>
    static void ResetStatics()
    {
        const BindingFlags all = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        if (_firstStatics == null)
        {
            _firstStatics = new System.Collections.Generic.Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(SyderRetro.SyderRetroGame).Assembly.GetTypes())
                if (!type.ContainsGenericParameters)
                    foreach (FieldInfo field in type.GetFields(all))
                        if (!field.IsLiteral && !field.IsInitOnly && (field.FieldType == typeof(string) || !typeof(System.Collections.IEnumerable).IsAssignableFrom(field.FieldType)))
                            _firstStatics[field] = field.GetValue(null);
        }
        foreach (var pair in _firstStatics) pair.Key.SetValue(null, pair.Value);
    }

    /// <summary>Runs the script's commands; returns what the game printed and the screens asked for.</summary>
    public static string Run(params string[] script)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (string line in script)
                if (!Program.Run(line, output)) break;
        }
        finally { Console.SetOut(console); }
        Output.Append(output);
        return output.ToString();
    }

    /// <summary>Steps frames until the condition holds; false when it did not within the frames given.</summary>
    public static bool RunUntil(Func<bool> condition, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            if (condition()) return true;
            Run("wait 1");
        }
        return condition();
    }

    public static string Screen() { return string.Join("\n", Player.ScreenText()); }
}
