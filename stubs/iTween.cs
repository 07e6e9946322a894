// Replacement for the iTween library: MoveTo and ScaleTo move or scale linearly over "time" seconds of
// game time, with the "onstart" and "oncomplete" messages.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
    private Hashtable args;
    private bool isScale;
    private Vector3 from, to;
    private float duration, elapsed;

    public static Hashtable Hash(params object[] args) {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, false);

    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, true);

    private static void Launch(GameObject target, Hashtable args, bool isScale) {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.isScale = isScale;
        tween.from = isScale ? target.transform.localScale : target.transform.position;
        tween.to = (Vector3)args[isScale ? "scale" : "position"];
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.Message("onstart");
    }

    private void Update() {
        elapsed += Time.deltaTime;
        float t = duration > 0 ? elapsed / duration : 1f;
        Vector3 value = Vector3.Lerp(from, to, t);
        if (isScale) transform.localScale = value;
        else transform.position = value;
        if (t >= 1f - 1e-4f) {
            Destroy(this);
            Message("oncomplete");
        }
    }

    // Sends args[key] to args[key + "target"], or to the tweened object when no target is given.
    private void Message(string key) {
        if (args[key] is string method) {
            (args[key + "target"] as GameObject ?? gameObject).SendMessage(method);
        }
    }
}
