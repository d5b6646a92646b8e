// Stand-in for the Unity engine (UnityEngine): the host's side of the player. The host (example/Play, the tests)
// steps frames, sets the input for each frame and reads back what is on screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Hosting
{
    public static class Player
    {
        static readonly HashSet<string> _next = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public static bool QuitRequested { get { return Application._quit; } }

        /// <summary>Forgets every object and asset, for a fresh start in the same process.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Scene.Live()) Object.DestroyImmediate(go);
            Scene.Reset();
            Resources.Reset();
            UnityEngine.Random.Reset();
            Input._held.Clear(); Input._previous.Clear(); Input._axes.Clear(); Input._typed = "";
            Time._time = 0; Time._frame = 0;
            Application._quit = false;
            Input._acceleration = Vector3.zero;
            // The screen is 1024x768, or the size the setting SYDER_SCREEN gives as "WxH".
            string[] size = (Environment.GetEnvironmentVariable("SYDER_SCREEN") ?? "1024x768").Split('x');
            Screen._width = int.Parse(size[0]); Screen._height = int.Parse(size[1]);
        }

        /// <summary>Holds a key (a KeyCode name such as Return or UpArrow, or Mouse0) or a virtual button for the next frame.</summary>
        public static void Hold(string name) { _next.Add(name); }
        public static void SetAxis(string name, float value) { Input._axes[name] = value; }
        public static void ClearAxis(string name) { Input._axes.Remove(name); }
        public static void SetMouse(float x, float y) { Input._mouse = new Vector3(x, y, 0); }
        public static void Type(string text) { Input._typed += text; }
        public static void SetAcceleration(Vector3 a) { Input._acceleration = a; }

        /// <summary>Adds the component of that class to the object, with its public fields set from "NAME=VALUE" as a
        /// prefab's attributes set them, before its Awake, as a scene holding it would. A field that refers to something
        /// in the scene takes the live object of that name: the object itself, its component of the field's type, or what one of
        /// its components holds of that type; an array field takes the names separated by '|'.</summary>
        public static Component Add(GameObject go, string className, string[] fields)
        {
            Type type = Scene.FindType(className);
            if (type == null) throw new Exception("no component " + className);
            Component c = go.Attach(type);
            foreach (string f in fields)
            {
                string name = f.Substring(0, f.IndexOf('=')), value = f.Substring(f.IndexOf('=') + 1);
                System.Reflection.FieldInfo field = type.GetField(name);
                if (field != null && field.FieldType.IsArray) { field.SetValue(c, Prefab.Refer(field.FieldType, value, GameObject.Find)); continue; }
                GameObject other = field == null ? null : GameObject.Find(value);
                if (other == null) { Prefab.Set(c, name, value); continue; }
                field.SetValue(c, Prefab.Held(other, field.FieldType));
            }
            Scene.Added(c);
            return c;
        }

        /// <summary>Runs one frame with the input held for it.</summary>
        public static void Step()
        {
            Input._previous.Clear();
            foreach (string k in Input._held) Input._previous.Add(k);
            Input._held.Clear();
            foreach (string k in _next) Input._held.Add(k);
            _next.Clear();
            Time._frame++;
            Time._time += Time.Step;
            Scene.Frame();
            Input._typed = "";
        }

        public static void Step(int frames) { for (int i = 0; i < frames && !QuitRequested; i++) Step(); }

        /// <summary>What is on screen: the GUI drawn this frame and the visible TextMesh (not fully transparent)
        /// and GUIText objects, top to bottom, each with its screen position (x from the left, y from the top).</summary>
        public static List<string> ScreenText()
        {
            List<KeyValuePair<Vector2, string>> items = new List<KeyValuePair<Vector2, string>>(GUI._drawn);
            foreach (GameObject go in Scene.Live())
            {
                if (!go.activeInHierarchy) continue;
                Renderer r = go.GetComponent<Renderer>();
                if (r != null && !r.enabled) continue;
                TextMesh tm = go.GetComponent<TextMesh>();
                GUIText gt = go.GetComponent<GUIText>();
                if (tm != null && !string.IsNullOrEmpty(tm.text) && tm.color.a > 0.01f)
                {
                    Camera cam = CameraFor(go.layer);
                    if (cam == null) continue;
                    Vector3 p = cam.WorldToScreenPoint(go.transform.position);
                    if (p.z < 0 || p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height) continue;
                    items.Add(new KeyValuePair<Vector2, string>(new Vector2(p.x, Screen.height - p.y), tm.text));
                }
                if (gt != null && gt.enabled && !string.IsNullOrEmpty(gt.text))
                {
                    Vector3 v = go.transform.position;
                    items.Add(new KeyValuePair<Vector2, string>(new Vector2(v.x * Screen.width + gt.pixelOffset.x, Screen.height - (v.y * Screen.height + gt.pixelOffset.y)), gt.text));
                }
            }
            return items.OrderBy(i => Math.Round(i.Key.y)).ThenBy(i => i.Key.x)
                .Select(i => string.Format("{0,5:0} {1,5:0}  {2}", i.Key.x, i.Key.y, i.Value.Replace("\n", " / "))).ToList();
        }

        /// <summary>The rendered objects in view: each active object with an enabled Renderer whose bounds the camera that
        /// draws its layer projects on screen, as "x y w h name" (y from the top), top to bottom; only names holding
        /// filter when it is given.</summary>
        public static List<string> Objects(string filter)
        {
            List<KeyValuePair<Rect, string>> items = new List<KeyValuePair<Rect, string>>();
            foreach (GameObject go in Scene.Live())
            {
                Renderer r = go.GetComponent<Renderer>();
                if (!go.activeInHierarchy || r == null || !r.enabled) continue;
                if (!string.IsNullOrEmpty(filter) && go.name.IndexOf(filter, StringComparison.OrdinalIgnoreCase) < 0) continue;
                Camera cam = CameraFor(go.layer);
                if (cam == null) continue;
                Bounds b = r.bounds;
                float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
                bool behind = false;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 p = cam.WorldToScreenPoint(new Vector3((i & 1) == 0 ? b.min.x : b.max.x, (i & 2) == 0 ? b.min.y : b.max.y, (i & 4) == 0 ? b.min.z : b.max.z));
                    behind |= p.z <= 0;
                    x0 = Math.Min(x0, p.x); x1 = Math.Max(x1, p.x); y0 = Math.Min(y0, Screen.height - p.y); y1 = Math.Max(y1, Screen.height - p.y);
                }
                if (behind || x1 < 0 || x0 > Screen.width || y1 < 0 || y0 > Screen.height) continue;
                items.Add(new KeyValuePair<Rect, string>(new Rect(x0, y0, x1 - x0, y1 - y0), go.name));
            }
            return items.OrderBy(i => Math.Round(i.Key.y)).ThenBy(i => i.Key.x)
                .Select(i => string.Format("{0,5:0} {1,5:0} {2,4:0} {3,4:0}  {4}", i.Key.x, i.Key.y, i.Key.width, i.Key.height, i.Value)).ToList();
        }

        static Camera CameraFor(int layer)
        {
            Camera best = null;
            foreach (Camera c in Camera.allCameras)
                if ((c.cullingMask & (1 << layer)) != 0 && (best == null || c.depth > best.depth)) best = c;
            return best;
        }
    }
}
