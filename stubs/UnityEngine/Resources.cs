// Stand-in for the Unity engine (UnityEngine): Resources reads Assets/Resources/, found by walking up from the
// working folder (or SYDER_ASSETS). Names ignore the extension and letter case. .xml/.txt give a TextAsset, .prefab
// a GameObject read from the plain prefab XML, and art a blank object of the asked type.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static string _root;
        static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        public static string Root
        {
            get
            {
                if (_root != null) return _root;
                string env = Environment.GetEnvironmentVariable("SYDER_ASSETS");
                if (!string.IsNullOrEmpty(env)) return _root = env;
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    {
                        string p = Path.Combine(d.FullName, "Assets", "Resources");
                        if (Directory.Exists(p)) return _root = p;
                    }
                return _root = Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources");
            }
        }

        static Type TypeOfFile(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".xml": case ".txt": case ".bytes": case ".cfg": return typeof(TextAsset);
                case ".prefab": return typeof(GameObject);
                case ".png": case ".jpg": case ".tga": case ".psd": return typeof(Texture2D);
                case ".wav": case ".ogg": case ".mp3": return typeof(AudioClip);
                case ".mat": return typeof(Material);
                case ".anim": return typeof(AnimationClip);
                case ".rendertexture": return typeof(RenderTexture);
                case ".shader": return typeof(Shader);
                case ".cubemap": return typeof(Cubemap);
                default: return typeof(Object);
            }
        }

        static IEnumerable<string> Files(string folder, bool recursive)
        {
            string dir = FindDir(folder);
            if (dir == null) return Enumerable.Empty<string>();
            return Directory.GetFiles(dir, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                .Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.OrdinalIgnoreCase);
        }

        static string FindDir(string folder)
        {
            string dir = Root;
            if (!Directory.Exists(dir)) return null;
            foreach (string part in folder.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string next = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
                if (next == null) return null;
                dir = next;
            }
            return dir;
        }

        static Object LoadFile(string file, Type asked)
        {
            string key = file + "|" + (asked == null ? "" : asked.Name);
            if (_cache.TryGetValue(key, out Object cached)) return cached;
            Type kind = TypeOfFile(file);
            string name = Path.GetFileNameWithoutExtension(file);
            Object o;
            // The file is read as text, so TextAsset.bytes on a .bytes file gives the text
            // re-encoded as UTF-8, unlike Unity, which keeps the file's raw bytes.
            if (kind == typeof(TextAsset)) o = new TextAsset(File.ReadAllText(file));
            else if (kind == typeof(GameObject)) o = Prefab.Read(file);
            else
            {
                Type t = asked != null && asked != typeof(Object) && typeof(Object).IsAssignableFrom(asked) && !asked.IsAbstract ? asked : kind;
                if (t == typeof(Object)) t = typeof(TextAsset);
                o = (Object)Activator.CreateInstance(t, true);
            }
            o.name = name;
            _cache[key] = o;
            return o;
        }

        static bool Fits(string file, Type t)
        {
            if (t == null || t == typeof(Object)) return true;
            Type kind = TypeOfFile(file);
            if (t.IsAssignableFrom(kind)) return true;
            // Unlike Unity, which gives null when the asset isn't of the asked type, any file that
            // is neither text nor a prefab fits any asked Object type except GameObject and
            // TextAsset. LoadFile then makes a blank object of the asked type.
            return kind != typeof(TextAsset) && kind != typeof(GameObject) && typeof(Object).IsAssignableFrom(t) && t != typeof(GameObject) && t != typeof(TextAsset);
        }

        public static Object Load(string path) { return Load(path, null); }
        public static Object Load(string path, Type type)
        {
            if (path == null) return null;
            path = path.Replace('\\', '/');
            int slash = path.LastIndexOf('/');
            string folder = slash < 0 ? "" : path.Substring(0, slash), name = path.Substring(slash + 1);
            foreach (string f in Files(folder, false))
                if (string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase) && Fits(f, type))
                    return LoadFile(f, type);
            return null;
        }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object[] LoadAll(string folder) { return LoadAll(folder, typeof(Object)); }
        public static Object[] LoadAll(string folder, Type type)
        {
            return Files(folder, true).Where(f => type == null || type == typeof(Object) || type.IsAssignableFrom(TypeOfFile(f)))
                .Select(f => LoadFile(f, type)).ToArray();
        }

        /// <summary>
        /// Frees nothing here: every loaded object stays in the cache, unlike Unity, which unloads
        /// assets that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        internal static void Reset() { _cache.Clear(); _root = null; }
    }

    /// <summary>Reads the plain prefab form: a GameObject element whose child elements are components
    /// (attributes = public fields or properties) and child GameObjects.</summary>
    internal static class Prefab
    {
        public static GameObject Read(string file)
        {
            List<Action<Transform>> links = new List<Action<Transform>>();
            GameObject root = Build(XDocument.Load(file).Root, null, links);
            foreach (Action<Transform> link in links) link(root.transform);
            return root;
        }

        static GameObject Build(XElement e, Transform parent, List<Action<Transform>> links)
        {
            GameObject go = new GameObject((string)e.Attribute("name") ?? "GameObject", true);
            Transform t = go.transform;
            if (parent != null) t.SetParentLocal(parent);
            if (e.Attribute("position") != null) t._localPosition = (Vector3)Parse(typeof(Vector3), (string)e.Attribute("position"));
            if (e.Attribute("rotation") != null) t._localRotation = Quaternion.Euler((Vector3)Parse(typeof(Vector3), (string)e.Attribute("rotation")));
            if (e.Attribute("scale") != null) t._localScale = (Vector3)Parse(typeof(Vector3), (string)e.Attribute("scale"));
            if (e.Attribute("active") != null) go._activeSelf = bool.Parse((string)e.Attribute("active"));
            if (e.Attribute("layer") != null) go.layer = int.Parse((string)e.Attribute("layer"));
            if (e.Attribute("tag") != null) go.tag = (string)e.Attribute("tag");
            foreach (XElement c in e.Elements())
            {
                if (c.Name.LocalName == "GameObject") { Build(c, t, links); continue; }
                Type type = Scene.FindType(c.Name.LocalName);
                if (type == null) throw new Exception("Prefab " + file(e) + ": unknown component " + c.Name.LocalName);
                Component comp = c.Name.LocalName == "Transform" ? t : go.AddComponent(type);
                foreach (XAttribute a in c.Attributes())
                {
                    if (a.Value.StartsWith("#")) { string member = a.Name.LocalName, value = a.Value; links.Add(root => Link(comp, member, value, root)); }
                    else Set(comp, a.Name.LocalName, a.Value);
                }
            }
            return go;
        }

        /// <summary>A field given "#path" (or "#a|#b" for an array) holds the objects at those paths in the
        /// prefab, from its root.</summary>
        static void Link(Component comp, string member, string value, Transform root)
        {
            FieldInfo f = comp.GetType().GetField(member, BindingFlags.Instance | BindingFlags.Public);
            if (f == null) throw new Exception("Prefab: " + comp.GetType().Name + " has no field " + member);
            f.SetValue(comp, Refer(f.FieldType, value, path =>
            {
                Transform t = path.Length == 1 ? root : root.Find(path.Substring(1));
                if (t == null) throw new Exception("Prefab: no " + path + " under " + root.name);
                return t.gameObject;
            }));
        }

        /// <summary>A field's value from the objects that find gives for the names in value ('|' between an
        /// array's names).</summary>
        internal static object Refer(Type fieldType, string value, Func<string, GameObject> find)
        {
            if (!fieldType.IsArray) return Held(find(value), fieldType);
            Type type = fieldType.GetElementType();
            string[] names = value.Split('|');
            Array items = Array.CreateInstance(type, names.Length);
            for (int i = 0; i < names.Length; i++) items.SetValue(Held(find(names[i]), type), i);
            return items;
        }

        /// <summary>What an object gives a field of that type: the object itself, its component of the type, or
        /// what one of its components holds of that type.</summary>
        internal static object Held(GameObject go, Type type)
        {
            if (go == null) return null;
            if (type == typeof(GameObject)) return go;
            if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            foreach (Component held in go._components)
                foreach (FieldInfo f in held.GetType().GetFields())
                    if (type.IsInstanceOfType(f.GetValue(held))) return f.GetValue(held);
            return null;
        }

        static string file(XElement e) { return e.Document?.BaseUri ?? ""; }

        internal static void Set(object target, string member, string value)
        {
            Type t = target.GetType();
            FieldInfo f = t.GetField(member, BindingFlags.Instance | BindingFlags.Public);
            if (f != null) { f.SetValue(target, Parse(f.FieldType, value)); return; }
            PropertyInfo p = t.GetProperty(member, BindingFlags.Instance | BindingFlags.Public);
            if (p != null && p.CanWrite) { p.SetValue(target, Parse(p.PropertyType, value)); return; }
            throw new Exception("Prefab: " + t.Name + " has no member " + member);
        }

        internal static object Parse(Type t, string s)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            float[] n = t == typeof(string) ? null : s.Split(',').Select(x => float.TryParse(x.Trim(), NumberStyles.Float, inv, out float v) ? v : 0f).ToArray();
            if (t == typeof(string)) return s;
            if (t == typeof(Vector3)) return new Vector3(n[0], n.Length > 1 ? n[1] : 0, n.Length > 2 ? n[2] : 0);
            if (t == typeof(Vector2)) return new Vector2(n[0], n.Length > 1 ? n[1] : 0);
            if (t == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
            if (t == typeof(Quaternion)) return Quaternion.Euler(n[0], n[1], n[2]);
            if (t == typeof(Rect)) return new Rect(n[0], n[1], n[2], n[3]);
            if (t.IsEnum) return Enum.Parse(t, s, true);
            if (t == typeof(bool)) return bool.Parse(s);
            if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(s, t);
            return Convert.ChangeType(s, t, inv);
        }
    }
}
