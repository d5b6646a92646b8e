// Stand-in for the Playtomic analytics and leaderboard SDK (the service no longer exists). Analytics calls are
// recorded in Playtomic.Log.Recorded, with no network. The leaderboards are an in-process store: each save keeps
// the best points of a player name on a table, and a list answers the best rows, highest first, with their ranks.
using System.Collections;
using System.Collections.Generic;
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
        internal static void Record(params string[] parts) { Recorded.Add(string.Join(" ", parts)); }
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
        static readonly Dictionary<string, List<Playtomic_PlayerScore>> _tables = new Dictionary<string, List<Playtomic_PlayerScore>>();
        static readonly Dictionary<string, Playtomic_Response> _responses = new Dictionary<string, Playtomic_Response>();

        static List<Playtomic_PlayerScore> Table(string name)
        {
            if (!_tables.TryGetValue(name ?? "", out List<Playtomic_PlayerScore> t)) _tables[name ?? ""] = t = new List<Playtomic_PlayerScore>();
            return t;
        }

        static Playtomic_Response Answer(string table, bool highest, int page, int perpage)
        {
            List<Playtomic_PlayerScore> rows = (highest ? Table(table).OrderByDescending(s => s.Points) : Table(table).OrderBy(s => s.Points)).ToList();
            List<Playtomic_PlayerScore> scores = new List<Playtomic_PlayerScore>();
            for (int i = (page - 1) * perpage; i < rows.Count && i < page * perpage; i++)
                scores.Add(new Playtomic_PlayerScore { Name = rows[i].Name, Points = rows[i].Points, Rank = i + 1, CustomData = new Dictionary<string, string>(rows[i].CustomData) });
            return new Playtomic_Response { Success = true, Scores = scores, NumScores = rows.Count };
        }

        public static IEnumerator SaveAndList(string table, Playtomic_PlayerScore score, bool highest, string mode, int perpage, bool isglobal)
        {
            yield return null;
            List<Playtomic_PlayerScore> t = Table(table);
            Playtomic_PlayerScore old = t.FirstOrDefault(s => s.Name == score.Name);
            if (old == null) t.Add(new Playtomic_PlayerScore { Name = score.Name, Points = score.Points, CustomData = new Dictionary<string, string>(score.CustomData ?? new Dictionary<string, string>()) });
            else if (highest ? score.Points > old.Points : score.Points < old.Points) { old.Points = score.Points; old.CustomData = new Dictionary<string, string>(score.CustomData ?? new Dictionary<string, string>()); }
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
