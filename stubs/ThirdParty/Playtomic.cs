// Stand-in for the Playtomic analytics and leaderboard SDK (the service no longer exists). Analytics calls are
// recorded in Playtomic.Log.Recorded and written to the log as "Playtomic: CALL ARGS", with no network. The leaderboards are a store kept in a plain text file
// (~/.syderretro/Leaderboards.txt, or the path in SYDER_LEADERBOARDS), one row a line: table, name, points and the
// custom data, tab-separated. Each save keeps the best points of a player name on a table, and a list answers the
// best rows, highest first, with their ranks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class Playtomic_PlayerScore
{
    public string Name;
    public long Points;
    public long Rank;
    public Dictionary<string, string> CustomData = new Dictionary<string, string>();
}

public class Playtomic_Response
{
    public bool Success;
    public int ErrorCode;
    public string ErrorDescription = "";
    public string ErrorMessage = "";
    public List<Playtomic_PlayerScore> Scores;
    public int NumScores;
}

public static class Playtomic
{
    public static void Initialise(long gameId, string guid, string apiKey) { Log.Record("Initialise", gameId.ToString()); }

    public static class Log
    {
        public static readonly List<string> Recorded = new List<string>();
        internal static void Record(params string[] parts)
        {
            Recorded.Add(string.Join(" ", parts));
            UnityEngine.Debug.Log("Playtomic: " + Recorded[Recorded.Count - 1]);
        }
        public static void View() { Record("View"); }
        public static void Play() { Record("Play"); }
        public static void ForceSend() { Record("ForceSend"); }
        public static void Freeze() { Record("Freeze"); }
        public static void UnFreeze() { Record("UnFreeze"); }
        public static void CustomMetric(string name, string group) { Record("CustomMetric", name, group); }
        public static void LevelCounterMetric(string name, string level) { Record("LevelCounterMetric", name, level); }
        public static void LevelAverageMetric(string name, string level, float value) { Record("LevelAverageMetric", name, level, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static void Heatmap(string name, string group, long x, long y) { Record("Heatmap", name, group, x.ToString(), y.ToString()); }
    }

    public static class GeoIP
    {
        public static void Lookup() { Log.Record("GeoIP"); }
    }

    public static class Leaderboards
    {
        static readonly Dictionary<string, Playtomic_Response> _responses = new Dictionary<string, Playtomic_Response>();

        static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("SYDER_LEADERBOARDS");
                return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".syderretro", "Leaderboards.txt") : path;
            }
        }

        /// <summary>Every table as the file holds it.</summary>
        static Dictionary<string, List<Playtomic_PlayerScore>> Load()
        {
            Dictionary<string, List<Playtomic_PlayerScore>> tables = new Dictionary<string, List<Playtomic_PlayerScore>>();
            if (!File.Exists(FilePath)) return tables;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] f = line.Split('\t');
                if (f.Length < 4) continue;
                if (!tables.ContainsKey(f[0])) tables[f[0]] = new List<Playtomic_PlayerScore>();
                tables[f[0]].Add(new Playtomic_PlayerScore { Name = f[1], Points = long.Parse(f[2]),
                    CustomData = f[3].Split(';').Where(kv => kv.Contains('=')).ToDictionary(kv => kv.Substring(0, kv.IndexOf('=')), kv => kv.Substring(kv.IndexOf('=') + 1)) });
            }
            return tables;
        }

        static void Save(Dictionary<string, List<Playtomic_PlayerScore>> tables)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, tables.SelectMany(t => t.Value.Select(s => string.Join("\t", t.Key, s.Name, s.Points.ToString(),
                string.Join(";", s.CustomData.Select(kv => kv.Key + "=" + kv.Value))))));
        }

        static List<Playtomic_PlayerScore> Table(Dictionary<string, List<Playtomic_PlayerScore>> tables, string name)
        {
            if (!tables.TryGetValue(name ?? "", out List<Playtomic_PlayerScore> t)) tables[name ?? ""] = t = new List<Playtomic_PlayerScore>();
            return t;
        }

        static Playtomic_Response Answer(string table, bool highest, int page, int perpage)
        {
            List<Playtomic_PlayerScore> t = Table(Load(), table);
            List<Playtomic_PlayerScore> rows = (highest ? t.OrderByDescending(s => s.Points) : t.OrderBy(s => s.Points)).ToList();
            List<Playtomic_PlayerScore> scores = new List<Playtomic_PlayerScore>();
            for (int i = (page - 1) * perpage; i < rows.Count && i < page * perpage; i++)
                scores.Add(new Playtomic_PlayerScore { Name = rows[i].Name, Points = rows[i].Points, Rank = i + 1, CustomData = new Dictionary<string, string>(rows[i].CustomData) });
            return new Playtomic_Response { Success = true, Scores = scores, NumScores = rows.Count };
        }

        /// <summary>
        /// mode is never read in this stub, so every row counts, whereas the real service used it
        /// to pick a time range such as all time or today.
        /// </summary>
        public static IEnumerator SaveAndList(string table, Playtomic_PlayerScore score, bool highest, string mode, int perpage, bool isglobal)
        {
            yield return null;
            Dictionary<string, List<Playtomic_PlayerScore>> tables = Load();
            List<Playtomic_PlayerScore> t = Table(tables, table);
            Playtomic_PlayerScore old = t.FirstOrDefault(s => s.Name == score.Name);
            if (old == null) t.Add(new Playtomic_PlayerScore { Name = score.Name, Points = score.Points, CustomData = new Dictionary<string, string>(score.CustomData ?? new Dictionary<string, string>()) });
            else if (highest ? score.Points > old.Points : score.Points < old.Points) { old.Points = score.Points; old.CustomData = new Dictionary<string, string>(score.CustomData ?? new Dictionary<string, string>()); }
            Save(tables);
            _responses["SaveAndList"] = Answer(table, highest, 1, perpage);
        }

        public static IEnumerator List(string table, bool highest, string mode, int page, int perpage)
        {
            yield return null;
            _responses["List"] = Answer(table, highest, page, perpage);
        }

        public static Playtomic_Response GetResponse(string action)
        {
            return _responses.TryGetValue(action, out Playtomic_Response r) ? r : new Playtomic_Response { Success = false, ErrorCode = 2, ErrorDescription = "No request" };
        }
    }
}
