// Stand-in for iTween (this project's customised copy): tweens run as iTween components added to the
// target, one per tween, and move their values in Update over Time.deltaTime (real frame time with
// "ignoretimescale"). Keys: position, path, scale, x, y, z, time, speed, delay, islocal, easetype,
// looptype ("none", "loop", "pingPong"), ignoretimescale, onstart, onupdate, oncomplete and their
// "...target" objects (else the tweened object); the callbacks are sent with SendMessage.
// A new tween of the same kind on an object stops the old one (ValueTo excepted); Stop(go) stops all.
// ValueTo sends onupdate the value in the type its method takes: an int (from + whole steps towards
// to) for an int parameter, else a float. As in iTween, the last float is the ease at the end, which
// for easeOutExpo (the default) stops 2^-10 of the way short of "to" (from 1 to 0: about 0.001);
// every other run, and the int ValueTo, ends on the exact end value. Shakes swing back and forth
// around the start value, shrinking to nothing, and end back on it.
// Project additions: GetSmoothPath (a Catmull-Rom path through the points) and the int ValueTo.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInExpo,
        easeOutExpo,
        easeOutBack,
        linear,
    }

    private enum Kind { Move, Scale, Rotate, ShakePosition, ShakeRotation, Value }

    private Hashtable args;
    private Kind kind;
    private bool isFrom;
    private float time = 1f;
    private float delay = 0f;
    private bool isLocal = false;
    private bool ignoreTimeScale = false;
    private EaseType? easeType = EaseType.easeOutExpo;
    private string loopType = "none";

    private bool begun = false;
    private bool stopped = false;
    private bool reverse = false;
    private float elapsed = 0f;
    private float lastRealTime;
    private int shakeFrame = 0;

    // Move / Scale / Rotate / Shake: the values between which the tween runs.
    private Vector3[] points;
    private Vector3 startValue;
    private Vector3 endValue;
    // ValueTo
    private float fromValue;
    private float toValue;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakePosition, false); }
    public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakeRotation, false); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, false); }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        ShakePosition(target, Hash("amount", amount, "time", time));
    }

    // Stops every tween on the object (not on its children); values stay where they are.
    public static void Stop(GameObject target)
    {
        if (target == null) return;
        foreach (iTween t in Tweens(target))
        {
            t.Halt();
        }
    }

    // Draws the path in the editor only: nothing to do here.
    public static void DrawPath(Transform[] path)
    {
    }

    // A smoothed path through the points: Catmull-Rom curve pieces between each pair of neighbours,
    // four samples a piece; it begins on the first point and ends on the last.
    public static List<Vector3> GetSmoothPath(List<Vector3> path)
    {
        List<Vector3> result = new List<Vector3>();
        if (path == null || path.Count == 0) return result;
        const int samples = 4;
        for (int i = 0; i < path.Count - 1; i++)
        {
            Vector3 p0 = path[i > 0 ? i - 1 : i];
            Vector3 p1 = path[i];
            Vector3 p2 = path[i + 1];
            Vector3 p3 = path[i + 2 < path.Count ? i + 2 : i + 1];
            for (int s = 0; s < samples; s++)
            {
                float t = (float)s / samples;
                float t2 = t * t;
                float t3 = t2 * t;
                result.Add(0.5f * ((2f * p1) + (-p0 + p2) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2
                    + (-p0 + 3f * p1 - 3f * p2 + p3) * t3));
            }
        }
        result.Add(path[path.Count - 1]);
        return result;
    }

    // The tweens on the object itself (not on its children).
    private static List<iTween> Tweens(GameObject go)
    {
        List<iTween> list = new List<iTween>();
        foreach (iTween t in go.GetComponentsInChildren<iTween>(true))
        {
            if (t.gameObject == go) list.Add(t);
        }
        return list;
    }

    private static void Launch(GameObject target, Hashtable args, Kind kind, bool isFrom)
    {
        if (target == null) return;
        iTween tween = target.AddComponent<iTween>();
        tween.Setup(args ?? new Hashtable(), kind, isFrom);
    }

    private void Setup(Hashtable args, Kind kind, bool isFrom)
    {
        this.args = args;
        this.kind = kind;
        this.isFrom = isFrom;
        if (args.Contains("time")) time = ToFloat(args["time"]);
        if (args.Contains("delay")) delay = ToFloat(args["delay"]);
        if (args.Contains("islocal")) isLocal = (bool)args["islocal"];
        if (args.Contains("ignoretimescale")) ignoreTimeScale = (bool)args["ignoretimescale"];
        if (args.Contains("easetype"))
        {
            object e = args["easetype"];
            if (e is EaseType) easeType = (EaseType)e;
            else
            {
                EaseType parsed;
                easeType = Enum.TryParse(e.ToString(), true, out parsed) ? parsed : (EaseType?)null;
            }
        }
        if (args.Contains("looptype")) loopType = args["looptype"].ToString().ToLowerInvariant();
        lastRealTime = Time.realtimeSinceStartup;
        if (delay <= 0f) Begin();
    }

    private void Halt()
    {
        stopped = true;
        Destroy(this);
    }

    // Takes the start values (after the delay) and stops older tweens of the same kind.
    private void Begin()
    {
        begun = true;
        if (kind != Kind.Value)
        {
            foreach (iTween other in Tweens(gameObject))
            {
                if (other != this && other.begun && !other.stopped && other.kind == kind) other.Halt();
            }
        }
        switch (kind)
        {
            case Kind.Move:
                startValue = isLocal ? transform.localPosition : transform.position;
                if (args.Contains("path"))
                {
                    List<Vector3> list = new List<Vector3>();
                    list.Add(startValue);
                    foreach (Vector3 p in (IEnumerable)args["path"]) list.Add(p);
                    points = list.ToArray();
                }
                else
                {
                    endValue = Components(args.Contains("position") ? (Vector3)args["position"] : startValue);
                    points = isFrom ? new Vector3[] { endValue, startValue } : new Vector3[] { startValue, endValue };
                }
                if (args.Contains("speed")) time = PathLength(points) / ToFloat(args["speed"]);
                break;
            case Kind.Scale:
                startValue = transform.localScale;
                endValue = Components(args.Contains("scale") ? (Vector3)args["scale"] : startValue);
                if (isFrom) { Vector3 v = startValue; startValue = endValue; endValue = v; }
                break;
            case Kind.Rotate:
                startValue = isLocal ? transform.localRotation.eulerAngles : transform.rotation.eulerAngles;
                endValue = Components(startValue);
                break;
            case Kind.ShakePosition:
                startValue = isLocal ? transform.localPosition : transform.position;
                endValue = args.Contains("amount") ? (Vector3)args["amount"] : Components(Vector3.zero);
                break;
            case Kind.ShakeRotation:
                startValue = isLocal ? transform.localRotation.eulerAngles : transform.rotation.eulerAngles;
                endValue = args.Contains("amount") ? (Vector3)args["amount"] : Components(Vector3.zero);
                break;
            case Kind.Value:
                fromValue = ToFloat(args["from"]);
                toValue = ToFloat(args["to"]);
                if (args.Contains("speed")) time = Mathf.Abs(toValue - fromValue) / ToFloat(args["speed"]);
                break;
        }
        if (isFrom) Apply(0f);
        Call("onstart", null);
    }

    void Update()
    {
        if (stopped) return;
        float now = Time.realtimeSinceStartup;
        float dt = ignoreTimeScale ? now - lastRealTime : Time.deltaTime;
        lastRealTime = now;
        if (dt < 0f) dt = 0f;
        if (!begun)
        {
            delay -= dt;
            if (delay > 0f) return;
            Begin();
            if (stopped) return;
            dt = -delay;
        }
        elapsed += dt;
        if (time > 0f && elapsed < time)
        {
            float t = Ease(elapsed / time);
            Apply(reverse ? 1f - t : t);
            if (stopped) return;
            CallUpdate(reverse ? 1f - t : t);
            return;
        }
        Apply(reverse ? 0f : 1f);
        if (stopped) return;
        CallUpdate(reverse ? 0f : 1f);
        if (stopped) return;
        Call("oncomplete", null);
        if (stopped) return;
        if (loopType == "loop")
        {
            elapsed = 0f;
        }
        else if (loopType == "pingpong")
        {
            elapsed = 0f;
            reverse = !reverse;
        }
        else
        {
            Halt();
        }
    }

    // Sets the tweened value at point t (0 = start, 1 = end).
    private void Apply(float t)
    {
        switch (kind)
        {
            case Kind.Move:
                SetPosition(PointOnPath(points, t));
                break;
            case Kind.Scale:
                transform.localScale = startValue + (endValue - startValue) * t;
                break;
            case Kind.Rotate:
                SetAngles(new Vector3(
                    startValue.x + DeltaAngle(startValue.x, endValue.x) * t,
                    startValue.y + DeltaAngle(startValue.y, endValue.y) * t,
                    startValue.z + DeltaAngle(startValue.z, endValue.z) * t));
                break;
            case Kind.ShakePosition:
                SetPosition(startValue + ShakeOffset(t));
                break;
            case Kind.ShakeRotation:
                SetAngles(startValue + ShakeOffset(t));
                break;
        }
    }

    private Vector3 ShakeOffset(float t)
    {
        if (t >= 1f) return Vector3.zero;
        shakeFrame++;
        float sign = shakeFrame % 2 == 0 ? -1f : 1f;
        return endValue * (sign * (1f - t));
    }

    private void SetPosition(Vector3 p)
    {
        if (isLocal) transform.localPosition = p;
        else transform.position = p;
    }

    private void SetAngles(Vector3 angles)
    {
        if (isLocal) transform.localRotation = Quaternion.Euler(angles);
        else transform.rotation = Quaternion.Euler(angles);
    }

    private void CallUpdate(float t)
    {
        if (kind != Kind.Value)
        {
            Call("onupdate", null);
            return;
        }
        float v = fromValue + (toValue - fromValue) * t;
        if (t >= 1f) v = toValue;
        if (t <= 0f) v = fromValue;
        Call("onupdate", v);
    }

    private void Call(string callback, object value)
    {
        if (!args.Contains(callback)) return;
        string method = args[callback] as string;
        if (string.IsNullOrEmpty(method)) return;
        GameObject target = args[callback + "target"] as GameObject;
        if (target == null) target = gameObject;
        if (value == null) target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        else target.SendMessage(method, AsParameter(target, method, (float)value), SendMessageOptions.DontRequireReceiver);
    }

    // The value in the type that the receiving method takes: a whole number for an int parameter
    // (the start value plus the whole steps made towards the end), else a float.
    private object AsParameter(GameObject target, string method, float v)
    {
        foreach (MonoBehaviour b in target.GetComponentsInChildren<MonoBehaviour>(true))
        {
            if (b.gameObject != target) continue;
            for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != method || ps.Length != 1) continue;
                    if (ps[0].ParameterType == typeof(int)) return (int)fromValue + (int)(v - (int)fromValue);
                    if (v == toValue && easeType == EaseType.easeOutExpo) v = fromValue + (toValue - fromValue) * (1f - Mathf.Pow(2f, -10f));
                    if (ps[0].ParameterType == typeof(double)) return (double)v;
                    return v;
                }
            }
        }
        return v;
    }

    private float Ease(float t)
    {
        if (t <= 0f) return 0f;
        if (t >= 1f) return 1f;
        if (easeType == null) return t;
        switch (easeType.Value)
        {
            case EaseType.easeInExpo:
                return Mathf.Pow(2f, 10f * (t - 1f));
            case EaseType.linear:
                return t;
            case EaseType.easeOutBack:
                const float s = 1.70158f;
                float u = t - 1f;
                return u * u * ((s + 1f) * u + s) + 1f;
            default:
                return 1f - Mathf.Pow(2f, -10f * t);
        }
    }

    // Replaces the x, y and z of v by the "x", "y" and "z" keys that are given.
    private Vector3 Components(Vector3 v)
    {
        if (args.Contains("x")) v.x = ToFloat(args["x"]);
        if (args.Contains("y")) v.y = ToFloat(args["y"]);
        if (args.Contains("z")) v.z = ToFloat(args["z"]);
        return v;
    }

    private static float ToFloat(object o)
    {
        return Convert.ToSingle(o);
    }

    private static float DeltaAngle(float from, float to)
    {
        return ((to - from) % 360f + 540f) % 360f - 180f;
    }

    private static float PathLength(Vector3[] pts)
    {
        float length = 0f;
        for (int i = 1; i < pts.Length; i++) length += Vector3.Distance(pts[i - 1], pts[i]);
        return length;
    }

    // The point at fraction t of the way along the path (by length); a single step may overshoot.
    private static Vector3 PointOnPath(Vector3[] pts, float t)
    {
        if (pts.Length == 1) return pts[0];
        if (pts.Length == 2) return pts[0] + (pts[1] - pts[0]) * t;
        float length = PathLength(pts);
        if (length <= 0f) return pts[pts.Length - 1];
        float goal = length * t;
        for (int i = 1; i < pts.Length; i++)
        {
            float seg = Vector3.Distance(pts[i - 1], pts[i]);
            if (goal <= seg && seg > 0f) return pts[i - 1] + (pts[i] - pts[i - 1]) * (goal / seg);
            goal -= seg;
        }
        return pts[pts.Length - 1];
    }
}
