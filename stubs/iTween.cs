// A small working replacement for the iTween tweening library, written from its callers: MoveTo,
// RotateTo and ScaleTo take an object's position, rotation or scale from where it is to the given
// x, y and z over "time" seconds of game time, leaving the axes not given as they are.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType
    {
        none,
        loop
    }

    enum Kind
    {
        Move,
        Rotate,
        Scale
    }

    Kind kind;
    bool local;
    bool running;
    Vector3 from;
    Vector3 to;
    float time;
    float elapsed;
    bool loop;
    string oncomplete;
    Hashtable args;

    /// <summary>Pairs of key and value; keys are read in either spelling, such as islocal and isLocal.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Move, args);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Rotate, args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Scale, args);
    }

    /// <summary>
    /// A new tween of a kind replaces the one of that kind running on the object, unless its keys
    /// and values are the same, as when an Update calls it every frame: then the running one goes on.
    /// </summary>
    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = Array.Find(target.GetComponents<iTween>(), t => t.kind == kind) ?? target.AddComponent<iTween>();
        if (tween.running && tween.args.Count == args.Count && tween.args.Keys.Cast<object>().All(k => args.ContainsKey(k) && Equals(tween.args[k], args[k])))
        {
            return;
        }
        tween.args = args;
        tween.kind = kind;
        tween.local = args["islocal"] is bool b && b;
        tween.from = tween.Value;
        tween.to = tween.from;
        if (args.ContainsKey("x")) tween.to.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) tween.to.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) tween.to.z = Convert.ToSingle(args["z"]);
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.loop = args["looptype"] is LoopType l && l == LoopType.loop;
        tween.oncomplete = args["oncomplete"] as string;
        tween.elapsed = 0;
        tween.running = true;
    }

    Vector3 Value
    {
        get
        {
            switch (kind)
            {
                case Kind.Move: return local ? transform.localPosition : transform.position;
                case Kind.Rotate: return local ? transform.localEulerAngles : transform.eulerAngles;
                default: return transform.localScale;
            }
        }
        set
        {
            switch (kind)
            {
                case Kind.Move: if (local) transform.localPosition = value; else transform.position = value; break;
                case Kind.Rotate: if (local) transform.localEulerAngles = value; else transform.eulerAngles = value; break;
                default: transform.localScale = value; break;
            }
        }
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float t = time > 0 ? Math.Min(1f, elapsed / time) : 1f;
        Value = new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
        if (t < 1f)
        {
            return;
        }
        if (loop)
        {
            // LoopType.loop starts the tween again from the start.
            elapsed = 0;
            Value = from;
            return;
        }
        running = false;
        if (oncomplete != null)
        {
            gameObject.SendMessage(oncomplete);
        }
    }
}
