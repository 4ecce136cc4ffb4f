// Stand-in for iTween: MoveTo, RotateTo and ShakePosition move the object over frames (scaled time,
// linear or easeOutBounce); a new tween of a kind replaces the object's running one; Init stops them all.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutBounce }
    enum Kind { Move, Rotate, Shake }

    Kind kind;
    Hashtable args;
    float elapsed, duration;
    bool begun, local;
    Vector3 from;
    readonly System.Random shake = new System.Random();

    public static Hashtable Hash(params object[] pairs)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Add(target, Kind.Move, args);
    public static void RotateTo(GameObject target, Hashtable args) => Add(target, Kind.Rotate, args);
    public static void ShakePosition(GameObject target, Hashtable args) => Add(target, Kind.Shake, args);

    public static void Init(GameObject target)
    {
        foreach (var t in target.GetComponents<iTween>()) Destroy(t);
    }

    static void Add(GameObject target, Kind kind, Hashtable args)
    {
        foreach (var t in target.GetComponents<iTween>().Where(t => t.kind == kind)) Destroy(t);
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
        tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
    }

    Vector3 Current
    {
        // Rotation always works on world angles here, even when islocal is set, whereas iTween's
        // RotateTo turns the local angles under that flag.
        get => kind == Kind.Rotate ? transform.eulerAngles : local ? transform.localPosition : transform.position;
        set { if (kind == Kind.Rotate) transform.eulerAngles = value; else if (local) transform.localPosition = value; else transform.position = value; }
    }

    float Arg(string axis, float current) => args.ContainsKey(axis) ? Convert.ToSingle(args[axis]) : current;

    void Update()
    {
        if (!begun) { begun = true; if (kind == Kind.Shake) local = true; from = Current; }
        elapsed += Time.deltaTime;
        float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
        if (kind == Kind.Shake)
        {
            float fade = 1 - t;
            float r() => (float)(shake.NextDouble() * 2 - 1);
            Current = t >= 1 ? from : from + new Vector3(Arg("x", 0) * fade * r(), Arg("y", 0) * fade * r(), Arg("z", 0) * fade * r());
        }
        else
        {
            // Without an easetype the motion here is linear, while iTween defaults to easeOutExpo.
            float e = args.ContainsKey("easetype") && (EaseType)args["easetype"] == EaseType.easeOutBounce ? Bounce(t) : t;
            Vector3 to = new Vector3(Arg("x", from.x), Arg("y", from.y), Arg("z", from.z));
            Current = from + (to - from) * e;
        }
        if (t >= 1) Destroy(this);
    }

    static float Bounce(float t)
    {
        if (t < 1 / 2.75f) return 7.5625f * t * t;
        if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + .75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + .9375f; }
        t -= 2.625f / 2.75f; return 7.5625f * t * t + .984375f;
    }
}
