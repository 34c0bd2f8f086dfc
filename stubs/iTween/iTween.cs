// Replacement for iTween (the tweening plug-in): MoveTo, ScaleTo, RotateTo, ScaleBy, RotateBy and
// ValueTo add a tween component to the object that moves the value over the frames (after its delay,
// with its easing) and then sends "oncomplete" (a method name, or an Action<object>) with
// "oncompleteparams" to "oncompletetarget"; ValueTo sends each value to "onupdate". Argument names are
// read in any case, as iTween reads them.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these two ease types exist here, unlike iTween's many; any other name given as a string
    /// makes Enum.Parse throw an ArgumentException.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeOutExpo
    }

    enum Kind { Move, Scale, Rotate, ScaleBy, RotateBy, Value }

    Kind kind;
    Hashtable args;
    float time, delay, elapsed;
    EaseType easeType;
    bool isLocal, begun;
    Vector3 from, to;
    Vector3[] path;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Hash("scale", scale, "time", time), Kind.Scale); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
    public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleBy); }
    /// <summary>Amounts are whole turns.</summary>
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateBy); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }

    /// <summary>Stops every tween of the object, without their callbacks.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    /// <summary>Moves current towards target by speed times the frame's time of the gap (at most all of it).</summary>
    public static float FloatUpdate(float currentValue, float targetValue, float speed)
    {
        // Clamped so the value never passes the target, whereas iTween's own FloatUpdate adds the
        // unclamped step.
        return currentValue + (targetValue - currentValue) * Mathf.Clamp01(speed * Time.deltaTime);
    }

    /// <summary>
    /// Arguments such as "speed", "looptype", "onstart" and "ignoretimescale", which iTween
    /// honours, are not read here, so time alone sets the duration and a tween never loops.
    /// </summary>
    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        Hashtable clean = new Hashtable();
        foreach (DictionaryEntry entry in args)
            clean[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = clean;
        tween.time = clean.Contains("time") ? Convert.ToSingle(clean["time"]) : 1f;
        tween.delay = clean.Contains("delay") ? Convert.ToSingle(clean["delay"]) : 0f;
        tween.isLocal = clean.Contains("islocal") && (bool)clean["islocal"];
        object ease = clean["easetype"];
        tween.easeType = ease is EaseType ? (EaseType)ease : ease is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)ease, true) : EaseType.easeOutExpo;
    }

    void Update()
    {
        if (!begun)
        {
            delay -= Time.deltaTime;
            if (delay > 0)
                return;
            begun = true;
            // as iTween's conflict check: a tween that starts stops a running one of its kind on the object (value tweens excepted)
            foreach (iTween other in GetComponents<iTween>())
                if (other != this && other.begun && other.kind == kind && kind != Kind.Value) { other.enabled = false; Destroy(other); }
            Begin();
        }
        elapsed += Time.deltaTime;
        float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(Ease(t));
        if (t < 1f)
            return;
        Destroy(this);
        Complete();
    }

    void Begin()
    {
        Transform tr = transform;
        switch (kind)
        {
            case Kind.Move:
                from = isLocal ? tr.localPosition : tr.position;
                to = Target("position", from, false);
                if (args["path"] != null)
                    path = PathPoints(from);
                break;
            case Kind.Scale:
                from = tr.localScale;
                to = Target("scale", from, false);
                break;
            case Kind.Rotate:
                from = isLocal ? tr.localEulerAngles : tr.eulerAngles;
                to = Target("rotation", from, false);
                break;
            case Kind.ScaleBy:
                from = tr.localScale;
                to = Vector3.Scale(from, Target("amount", Vector3.one, false));
                break;
            case Kind.RotateBy:
                from = isLocal ? tr.localEulerAngles : tr.eulerAngles;
                to = from + Target("amount", Vector3.zero, true) * 360f;
                break;
            case Kind.Value:
                // Only numbers are tweened here; iTween's ValueTo also takes Vector2, Vector3,
                // Color and Rect values, which Convert.ToSingle cannot turn into a float.
                from = new Vector3(Convert.ToSingle(args["from"]), 0, 0);
                to = new Vector3(Convert.ToSingle(args["to"]), 0, 0);
                break;
        }
    }

    /// <summary>The end value: the named Vector3 (or a Transform's), else start overridden by x, y, z.</summary>
    Vector3 Target(string name, Vector3 start, bool byAmount)
    {
        object value = args[name];
        if (value is Vector3)
            return (Vector3)value;
        if (value is Transform)
        {
            Transform other = (Transform)value;
            if (name == "scale") return other.localScale;
            if (name == "rotation") return isLocal ? other.localEulerAngles : other.eulerAngles;
            return isLocal ? other.localPosition : other.position;
        }
        Vector3 result = start;
        if (args.Contains("x")) result.x = Convert.ToSingle(args["x"]);
        if (args.Contains("y")) result.y = Convert.ToSingle(args["y"]);
        if (args.Contains("z")) result.z = Convert.ToSingle(args["z"]);
        return result;
    }

    Vector3[] PathPoints(Vector3 start)
    {
        object value = args["path"];
        Vector3[] points;
        if (value is Transform[])
        {
            Transform[] nodes = (Transform[])value;
            points = new Vector3[nodes.Length];
            for (int i = 0; i < nodes.Length; i++)
                points[i] = isLocal ? nodes[i].localPosition : nodes[i].position;
        }
        else
            points = (Vector3[])((Vector3[])value).Clone();
        bool moveToPath = !args.Contains("movetopath") || (bool)args["movetopath"];
        if (moveToPath && points.Length > 0 && points[0] != start)
        {
            Vector3[] withStart = new Vector3[points.Length + 1];
            withStart[0] = start;
            Array.Copy(points, 0, withStart, 1, points.Length);
            points = withStart;
        }
        return points;
    }

    void Apply(float e)
    {
        Transform tr = transform;
        switch (kind)
        {
            case Kind.Move:
                Vector3 position = path != null ? PointOnPath(e) : Vector3.LerpUnclamped(from, to, e);
                if (path != null && args.Contains("orienttopath") && (bool)args["orienttopath"])
                {
                    // Looks a fixed 0.01 of the tween ahead; iTween's "lookahead" argument is not
                    // read.
                    Vector3 ahead = PointOnPath(Mathf.Min(1f, e + 0.01f)) - position;
                    if (ahead != Vector3.zero)
                        tr.rotation = Quaternion.LookRotation(ahead);
                }
                if (isLocal) tr.localPosition = position; else tr.position = position;
                break;
            case Kind.Scale:
            case Kind.ScaleBy:
                tr.localScale = Vector3.LerpUnclamped(from, to, e);
                break;
            case Kind.Rotate:
                Vector3 angles = new Vector3(Mathf.LerpAngle(from.x, to.x, e), Mathf.LerpAngle(from.y, to.y, e), Mathf.LerpAngle(from.z, to.z, e));
                if (isLocal) tr.localEulerAngles = angles; else tr.eulerAngles = angles;
                break;
            case Kind.RotateBy:
                if (isLocal) tr.localEulerAngles = Vector3.LerpUnclamped(from, to, e); else tr.eulerAngles = Vector3.LerpUnclamped(from, to, e);
                break;
            case Kind.Value:
                Send("onupdate", Mathf.LerpUnclamped(from.x, to.x, e));
                break;
        }
    }

    /// <summary>A Catmull-Rom curve through the path's points.</summary>
    Vector3 PointOnPath(float e)
    {
        int last = path.Length - 1;
        if (last <= 0)
            return path[0];
        float u = Mathf.Clamp01(e) * last;
        int i = Mathf.Min((int)u, last - 1);
        float t = u - i;
        Vector3 p0 = path[Mathf.Max(i - 1, 0)], p1 = path[i], p2 = path[i + 1], p3 = path[Mathf.Min(i + 2, last)];
        return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t * t + (3f * p1 - p0 - 3f * p2 + p3) * t * t * t);
    }

    float Ease(float t)
    {
        if (easeType == EaseType.linear)
            return t;
        return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
    }

    void Complete()
    {
        Send("oncomplete", args["oncompleteparams"]);
    }

    /// <summary>Calls the callback named by the argument (a method name or an Action&lt;object&gt;).</summary>
    void Send(string callback, object value)
    {
        object handler = args[callback];
        if (handler is Action<object>)
        {
            ((Action<object>)handler)(value);
            return;
        }
        string method = handler as string;
        if (string.IsNullOrEmpty(method))
            return;
        GameObject receiver = args[callback + "target"] as GameObject ?? gameObject;
        if (value != null)
            receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        else
            receiver.SendMessage(method, SendMessageOptions.DontRequireReceiver);
    }
}
