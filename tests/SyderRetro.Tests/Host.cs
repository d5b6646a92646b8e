using System;
using System.IO;
using System.Linq;
using UnityEngine.Hosting;

/// <summary>
/// Starts the game as example/Play does, with a PlayerPrefs file of the test's own, and runs input scripts.
/// </summary>
public static class Host
{
    public static string Boot(params string[] script)
    {
        Environment.SetEnvironmentVariable("SYDER_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "syder-tests-" + Guid.NewGuid() + ".txt"));
        return Restart(script);
    }

    /// <summary>Starts again with the same PlayerPrefs file.</summary>
    public static string Restart(params string[] script)
    {
        EasingManager.removeAllEasings();
        // A fresh start of the program: the bullet pools (objects of the scene that Reset empties) and the
        // statics a level leaves set start anew.
        typeof(SyderRetro.BulletFactory).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        GUIGameFadeInScript.IsLose = false;
        Player.Reset();
        Program.CreateScene();
        return Run(script);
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
        return output.ToString();
    }

    /// <summary>Steps frames until the condition holds; false when it did not within the frames given.</summary>
    public static bool RunUntil(Func<bool> condition, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            if (condition()) return true;
            Player.Step();
        }
        return condition();
    }

    public static string Screen() { return string.Join("\n", Player.ScreenText()); }
}
