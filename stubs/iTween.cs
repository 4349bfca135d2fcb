// Small replacement for the iTween tweening library: only the calls this game makes.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuint }

    // 0 MoveTo, 1 RotateBy, 2 ValueTo.
    int kind;
    Hashtable args;
    float time, elapsed, from, to;
    Vector3 startPos, endPos, turns;
    Quaternion startRot;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            h[args[i]] = args[i + 1];
        }
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, 0);
        t.endPos = (Vector3)args["position"];
    }

    public static void RotateBy(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, 1);
        t.turns = new Vector3(t.Get("x", 0), t.Get("y", 0), t.Get("z", 0));
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, 2);
        t.from = t.Get("from", 0);
        t.to = t.Get("to", 0);
    }

    // Adds the tween to its target; the start pose is taken at the call.
    static iTween Launch(GameObject target, Hashtable args, int kind)
    {
        iTween t = target.AddComponent<iTween>();
        t.args = args;
        t.kind = kind;
        // Only time is read here, with iTween's default of one second; other keys iTween honours,
        // such as delay, are ignored.
        t.time = t.Get("time", 1f);
        t.startPos = target.transform.position;
        t.startRot = target.transform.localRotation;
        return t;
    }

    float Get(string key, float fallback)
    {
        return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;
    }

    void Update()
    {
        elapsed += Equals(args["ignoretimescale"], true) ? Time.unscaledDeltaTime : Time.deltaTime;
        float p = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
        bool done = p >= 1f;
        // A missing or other easetype gives linear motion in this stub, whereas iTween defaults to
        // easeOutExpo and offers many more curves.
        float e = Equals(args["easetype"], EaseType.easeInQuint) ? Mathf.Pow(p, 5) : p;

        if (kind == 0)
        {
            transform.position = done ? endPos : startPos + (endPos - startPos) * e;
        }
        else if (kind == 1)
        {
            transform.localRotation = startRot * Quaternion.Euler(turns.x * 360 * e, turns.y * 360 * e, turns.z * 360 * e);
        }
        else
        {
            Send("onupdate", done ? to : from + (to - from) * e);
        }

        if (done)
        {
            Send("oncomplete", null);
            Destroy(this);
        }
    }

    // Sends the method named by key to key + "target", or to this object.
    void Send(string key, object value)
    {
        string method = args[key] as string;
        if (method == null)
        {
            return;
        }
        GameObject receiver = args[key + "target"] as GameObject ?? gameObject;
        receiver.SendMessage(method, value);
    }
}
