// Stand-in for iTween and iTweenPath, the free Unity tween plug-in that no registry serves:
// MoveTo to a position or along a named path, eased, then the oncomplete message.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutQuad, easeOutQuart }

    Vector3[] points;
    float[] lengths;
    float duration, elapsed;
    EaseType ease;
    string oncomplete;

    // Keys are read without regard to case.
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    // Moves the target from where it stands to "position", or through each point of "path", over
    // "time" seconds; a new MoveTo replaces the one the target is running.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        target.components.RemoveAll(c => c is iTween);
        iTween tween = target.AddComponent<iTween>();
        tween.points = new[] { target.transform.position }
            .Concat(args["path"] as Vector3[] ?? new[] { (Vector3)args["position"] }).ToArray();
        tween.lengths = Enumerable.Range(1, tween.points.Length - 1).Select(i => (tween.points[i] - tween.points[i - 1]).magnitude).ToArray();
        tween.duration = Convert.ToSingle(args["time"]);
        tween.ease = (EaseType)args["easetype"];
        tween.oncomplete = args["oncomplete"] as string;
        // The first step is taken at once, so a MoveTo repeated every frame still moves.
        tween.Update();
    }

    static float Ease(EaseType ease, float t)
    {
        if (ease == EaseType.easeInOutQuad) return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
        if (ease == EaseType.easeOutQuart) return 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t);
        return t;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration > 0 ? Math.Min(1, elapsed / duration) : 1;
        float left = Ease(ease, t) * lengths.Sum();
        int segment = 0;
        while (segment < lengths.Length - 1 && left > lengths[segment]) left -= lengths[segment++];
        gameObject.transform.position = t >= 1 ? points[points.Length - 1]
            : Vector3.Lerp(points[segment], points[segment + 1], lengths[segment] > 0 ? left / lengths[segment] : 1);
        if (t < 1) return;
        gameObject.components.Remove(this);
        if (oncomplete != null) Engine.SendMessage(gameObject, oncomplete);
    }
}

public class iTweenPath : MonoBehaviour
{
    static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();
    public string pathName;
    public Vector3[] nodes;

    void Awake()
    {
        paths[pathName] = this;
    }

    public static Vector3[] GetPath(string requestedName) => paths[requestedName].nodes;
}
