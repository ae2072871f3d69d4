// Stand-in for the iTween animation library: each call adds an iTween component to its target that
// lives for delay + time and moves the value linearly (ease types are not told apart). To goes there,
// From starts at the given value and comes back, Punch and Shake end where they began, ColorTo fades
// the target's texts and images, ValueTo hands each step's value to its onUpdate.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, spring, easeOutSine, easeInSine }

    float delay, time, elapsed;
    bool begun;
    Action begin;
    Action<float> step;

    /// <summary>
    /// An odd number of arguments here silently drops the last one; iTween's own Hash logs an error
    /// and returns null instead.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    static float Number(Hashtable args, string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }

    static iTween Add(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.delay = Number(args, "delay", 0);
        tween.time = Number(args, "time", 1);
        return tween;
    }

    enum Property { position, scale, rotation }

    static Vector3 Get(Transform t, Property p, bool local)
    {
        return p == Property.scale ? t.localScale : p == Property.position ? (local ? t.localPosition : t.position) : (local ? t.localEulerAngles : t.eulerAngles);
    }

    static void Set(Transform t, Property p, bool local, Vector3 v)
    {
        if (p == Property.scale) t.localScale = v;
        else if (p == Property.position) { if (local) t.localPosition = v; else t.position = v; }
        else if (local) t.localEulerAngles = v;
        else t.eulerAngles = v;
    }

    static void To(GameObject target, Hashtable args, Property p, bool from)
    {
        iTween tween = Add(target, args);
        bool local = p == Property.scale || args.ContainsKey("islocal") && (bool)args["islocal"];
        Vector3 given = (Vector3)args[p.ToString()], start = given, end = given;
        if (from)
        {
            end = Get(target.transform, p, local);
            Set(target.transform, p, local, given);
        }
        else tween.begin = () => start = Get(target.transform, p, local);
        tween.step = f => Set(target.transform, p, local, Vector3.Lerp(start, end, f));
    }

    static void Punch(GameObject target, Hashtable args, Property p, bool shake)
    {
        iTween tween = Add(target, args);
        Vector3 amount = (Vector3)args["amount"], start = default(Vector3);
        tween.begin = () => start = Get(target.transform, p, true);
        tween.step = f => Set(target.transform, p, true, start + amount * ((shake ? UnityEngine.Random.Range(-1f, 1f) : Mathf.Sin(f * Mathf.PI)) * (1 - f)));
    }

    public static void MoveTo(GameObject target, Hashtable args) { To(target, args, Property.position, false); }
    public static void MoveFrom(GameObject target, Hashtable args) { To(target, args, Property.position, true); }
    public static void ScaleTo(GameObject target, Hashtable args) { To(target, args, Property.scale, false); }
    public static void ScaleFrom(GameObject target, Hashtable args) { To(target, args, Property.scale, true); }
    public static void RotateTo(GameObject target, Hashtable args) { To(target, args, Property.rotation, false); }
    public static void RotateFrom(GameObject target, Hashtable args) { To(target, args, Property.rotation, true); }
    public static void PunchPosition(GameObject target, Hashtable args) { Punch(target, args, Property.position, false); }
    public static void PunchScale(GameObject target, Hashtable args) { Punch(target, args, Property.scale, false); }
    public static void PunchRotation(GameObject target, Hashtable args) { Punch(target, args, Property.rotation, false); }
    public static void ShakeRotation(GameObject target, Hashtable args) { Punch(target, args, Property.rotation, true); }

    public static void ColorTo(GameObject target, Hashtable args)
    {
        iTween tween = Add(target, args);
        Graphic[] graphics = target.GetComponentsInChildren<Graphic>();
        float[] start = new float[graphics.Length];
        float alpha = Number(args, "a", 1);
        tween.begin = () => { for (int i = 0; i < graphics.Length; i++) start[i] = graphics[i].color.a; };
        tween.step = f => { for (int i = 0; i < graphics.Length; i++) graphics[i].color.a = start[i] + (alpha - start[i]) * f; };
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = Add(target, args);
        float from = Number(args, "from", 0), to = Number(args, "to", 0);
        // The onUpdate value is taken as an Action<float> delegate and called directly; iTween's
        // own ValueTo takes "onupdate" as a method name and sends it to a target by message.
        var onUpdate = (Action<float>)args["onUpdate"];
        tween.step = f => onUpdate(from + (to - from) * f);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!begun)
        {
            begun = true;
            if (begin != null) begin();
        }
        float f = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
        step(f);
        if (f >= 1) Destroy(this);
    }
}
