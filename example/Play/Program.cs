// The host's part, as a Unity scene and player would do it: the scene's two objects, then frames stepped
// through the engine stand-in with input from a script.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;

public static class Program
{
    /// <summary>Creates the scene: a "Main Camera" tagged MainCamera, and a GameObject with the start component Tester.</summary>
    public static void CreateScene()
    {
        // Assembly.Load throws if an assembly is not found, so the run stops before any object
        // exists.
        System.Reflection.Assembly.Load("SyderRetro");
        System.Reflection.Assembly.Load("ThirdParty");
        GameObject camera = new GameObject("Main Camera");
        // Camera.main looks for this tag on an active object that has an enabled Camera.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 1, -10);
        new GameObject("Game").AddComponent("Tester");
    }

    /// <summary>Runs one input-script command; false on quit.</summary>
    public static bool Run(string line, TextWriter output)
    {
        // Splits on spaces and tabs and drops empty pieces. A blank line or one starting with #
        // does nothing and the run goes on.
        string[] w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        CultureInfo inv = CultureInfo.InvariantCulture;
        switch (w[0])
        {
            // A missing or non-numeric count throws, and since Main catches nothing, the run ends.
            case "wait": Player.Step(int.Parse(w[1])); break;
            // The key is held for one step, and one more frame runs after it.
            case "press": Player.Hold(w[1]); Player.Step(); Player.Step(); break;
            case "hold":
                // Hold is given again before every frame, and the loop stops early if the game
                // asks to quit.
                for (int i = 0; i < int.Parse(w[2]) && !Player.QuitRequested; i++) { Player.Hold(w[1]); Player.Step(); }
                break;
            case "axis":
                // Invariant culture, so "0.5" parses the same whatever the machine's locale. The
                // axis is cleared after the given number of frames.
                Player.SetAxis(w[1], float.Parse(w[2], inv));
                Player.Step(int.Parse(w[3]));
                Player.ClearAxis(w[1]);
                break;
            case "click":
                Player.SetMouse(float.Parse(w[1], inv), float.Parse(w[2], inv));
                Player.Hold("Mouse0");
                Player.Step();
                Player.Step();
                break;
            case "drag":
                Vector2 from = new Vector2(float.Parse(w[1], inv), float.Parse(w[2], inv)), to = new Vector2(float.Parse(w[3], inv), float.Parse(w[4], inv));
                int steps = int.Parse(w[5]);
                for (int i = 0; i <= steps && !Player.QuitRequested; i++)
                {
                    // Runs steps + 1 held frames from start to end. With steps 4 from (0,0) to
                    // (100,0), the mouse goes 0, 25, 50, 75, 100. A steps value of 0 gives one
                    // frame at the end point and avoids dividing by zero.
                    Vector2 at = Vector2.Lerp(from, to, steps == 0 ? 1 : (float)i / steps);
                    Player.SetMouse(at.x, at.y);
                    Player.Hold("Mouse0");
                    Player.Step();
                }
                // One frame with nothing held, so the button is released.
                Player.Step();
                break;
            case "add":
                // A name with spaces is written in double quotes.
                string[] a = System.Text.RegularExpressions.Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Replace("\"", "")).ToArray();
                // Words are matched by the regex above, and quoted ones lose their quotes: add
                // "Enemy Ship" Mover 1 gives Enemy Ship, Mover and the argument 1. An existing
                // object of that name is used, or else a new one is made.
                GameObject target = GameObject.Find(a[1]) ?? new GameObject(a[1]);
                Player.Add(target, a[2], a.Skip(3).ToArray());
                break;
            case "tilt": Player.SetAcceleration(new Vector3(float.Parse(w[1], inv), float.Parse(w[2], inv), float.Parse(w[3], inv))); break;
            // Substring(4) keeps everything after the word type, so spaces inside the text are
            // kept.
            case "type": Player.Type(line.Trim().Substring(4).Trim()); Player.Step(); break;
            case "screen":
                output.WriteLine("--- screen, frame " + Time.frameCount + " ---");
                foreach (string s in Player.ScreenText()) output.WriteLine(s);
                output.WriteLine("---");
                break;
            case "objects":
                output.WriteLine("--- objects, frame " + Time.frameCount + " ---");
                // The filter word is optional, and null is passed when it is absent.
                foreach (string s in Player.Objects(w.Length > 1 ? w[1] : null)) output.WriteLine(s);
                output.WriteLine("---");
                break;
            case "quit": return false;
            default: output.WriteLine("unknown command: " + line); break;
        }
        // Gives false once the game has asked to quit, so Main stops reading the script.
        return !Player.QuitRequested;
    }

    public static int Main(string[] args)
    {
        // Exits with code 2 when no script is given.
        if (args.Length < 1) { Console.Error.WriteLine("usage: Play INPUT_SCRIPT"); return 2; }
        Player.Reset();
        CreateScene();
        foreach (string line in File.ReadAllLines(args[0]))
            if (!Run(line, Console.Out)) break;
        // Printed only when the game itself asked to quit, not for the script's quit command.
        if (Player.QuitRequested) Console.WriteLine("Application.Quit");
        return 0;
    }
}
