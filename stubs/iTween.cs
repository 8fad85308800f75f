// Stand-in for the iTween tween plug-in: MoveTo, ScaleTo and RotateTo with the keys that the game
// passes. Not the plug-in: a plain replacement that moves linearly (ease curves left out) and
// sends onComplete to the object when the time is up.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Moves, scales or rotates the object toward a target over the "time" key, which defaults to 1
/// second. A new tween of the same kind replaces the old one. When done, the tween removes itself
/// and sends onComplete to its own object. Unlike iTween, this stub reads "position" only as a
/// Vector3 and "rotation" only as a Transform, and it ignores keys such as delay, easetype, islocal
/// and onCompleteTarget.
/// </summary>
public class iTween : MonoBehaviour
{
    private string kind;
    private Vector3 from;
    private Vector3 to;
    private Quaternion fromRotation;
    private Quaternion toRotation;
    private float duration;
    private float elapsed;
    private string onComplete;

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 position = args.ContainsKey("position") ? (Vector3)args["position"] : target.transform.position;
        Begin(target, "move", args, target.transform.position, Axes(position, args));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Begin(target, "scale", args, target.transform.localScale, Axes(target.transform.localScale, args));
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Begin(target, "scale", new Hashtable { { "time", time } }, target.transform.localScale, scale);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        iTween tween = Begin(target, "rotate", args, Vector3.zero, Vector3.zero);
        tween.fromRotation = target.transform.rotation;
        tween.toRotation = ((Transform)args["rotation"]).rotation;
    }

    private static Vector3 Axes(Vector3 v, Hashtable args)
    {
        if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
        return v;
    }

    // A new tween of a kind replaces the one of that kind already running on the object.
    private static iTween Begin(GameObject target, string kind, Hashtable args, Vector3 from, Vector3 to)
    {
        foreach (Component c in target.GetComponentsInChildren(typeof(iTween), true))
        {
            iTween running = c as iTween;
            if (running.gameObject == target && running.kind == kind) { running.enabled = false; Destroy(running); }
        }
        iTween tween = target.AddComponent(typeof(iTween)) as iTween;
        tween.kind = kind;
        tween.from = from;
        tween.to = to;
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
        tween.onComplete = args["onComplete"] as string;
        return tween;
    }

    public void Update()
    {
        elapsed += Time.deltaTime;
        float f = duration > 0 ? Math.Min(1, elapsed / duration) : 1;
        Vector3 v = from + (to - from) * f;
        if (kind == "move") transform.position = v;
        else if (kind == "scale") transform.localScale = v;
        else transform.rotation = Blend(fromRotation, toRotation, f);
        if (f < 1) return;
        enabled = false;
        Destroy(this);
        if (onComplete != null) SendMessage(onComplete);
    }

    private static Quaternion Blend(Quaternion a, Quaternion b, float f)
    {
        float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
        Quaternion q = new Quaternion(a.x + (sign * b.x - a.x) * f, a.y + (sign * b.y - a.y) * f, a.z + (sign * b.z - a.z) * f, a.w + (sign * b.w - a.w) * f);
        float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
        return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
    }
}
