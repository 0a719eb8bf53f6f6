// Stands in for iTween (the tweening library): Hash, MoveTo and RotateTo with the keys the game passes
// ("position" or "rotation", "time", "easetype", "looptype", keys in any case, enum or string values).
// The tween is an iTween component on the target that moves it each Update over `time` seconds.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// This stub defines only two ease types and two loop types, where iTween has many more.
    /// </summary>
    public enum EaseType
    {
        easeOutExpo,
        linear
    }

    public enum LoopType
    {
        none,
        pingPong
    }

    Vector3 from, to;
    float time, elapsed;
    bool rotate;
    EaseType ease;
    LoopType loop;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            h[args[i]] = args[i + 1];
        }
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, false);

    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, true);

    /// <summary>
    /// Keys other than position, rotation, time, easetype and looptype are ignored here, while
    /// iTween also reads keys such as delay and oncomplete.
    /// </summary>
    static void Launch(GameObject target, Hashtable args, bool rotate)
    {
        Hashtable a = new Hashtable(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry e in args)
        {
            a[e.Key.ToString()] = e.Value;
        }
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old.rotate == rotate) Destroy(old);
        }
        iTween t = target.AddComponent<iTween>();
        Transform tr = target.transform;
        t.rotate = rotate;
        t.time = a["time"] == null ? 1f : Convert.ToSingle(a["time"]);
        t.ease = Parse(a["easetype"], EaseType.easeOutExpo);
        t.loop = Parse(a["looptype"], LoopType.none);
        if (rotate)
        {
            t.from = tr.eulerAngles;
            Vector3 r = (Vector3)a["rotation"];
            t.to = new Vector3(t.from.x + Mathf.DeltaAngle(t.from.x, r.x), t.from.y + Mathf.DeltaAngle(t.from.y, r.y), t.from.z + Mathf.DeltaAngle(t.from.z, r.z));
        }
        else
        {
            t.from = tr.position;
            t.to = (Vector3)a["position"];
        }
    }

    static T Parse<T>(object v, T def) where T : struct => v is T t ? t : v is string s && Enum.TryParse(s, true, out T r) ? r : def;

    void Update()
    {
        elapsed += Time.deltaTime;
        float k = time > 0 ? elapsed / time : 1, p = Math.Min(k, 1);
        if (loop != LoopType.none)
        {
            int n = (int)k;
            p = k - n;
            if (loop == LoopType.pingPong && n % 2 == 1) p = 1 - p;
        }
        float e = ease switch
        {
            EaseType.easeOutExpo => 1 - MathF.Pow(2, -10 * p),
            _ => p
        };
        Vector3 v = new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
        if (rotate) transform.eulerAngles = v;
        else transform.position = v;
        if (loop == LoopType.none && k >= 1) Destroy(this);
    }
}
