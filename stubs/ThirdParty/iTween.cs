// Stand-in for the iTween animation plugin: MoveTo moves the object along the "path" waypoints over "time"
// seconds, turning it along the path when "orienttopath" is set.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Transform[] _path;
    float _time, _elapsed;
    bool _orient;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween._path = args["path"] as Transform[];
        tween._time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        tween._orient = args.ContainsKey("orienttopath") && (bool)args["orienttopath"];
    }

    void Update()
    {
        if (_path == null || _path.Length == 0) { Destroy(this); return; }
        _elapsed += Time.deltaTime;
        // Moves along straight segments at even speed, whereas iTween by default eases and follows
        // a curve through the path points.
        float t = Mathf.Clamp01(_elapsed / Mathf.Max(_time, 0.0001f)) * (_path.Length - 1);
        int i = Mathf.Min(Mathf.FloorToInt(t), _path.Length - 1);
        Vector3 from = _path[i].position, to = _path[Mathf.Min(i + 1, _path.Length - 1)].position;
        Vector3 position = Vector3.Lerp(from, to, t - i);
        if (_orient && (to - from).sqrMagnitude > 0) transform.rotation = Quaternion.LookRotation(to - from);
        transform.position = position;
        if (_elapsed >= _time) Destroy(this);
    }
}
