/*
 * Stand-in for iTween: linear tweens over scaled time, run by a component it puts on the object.
 * MoveTo (a position or a path of transforms; loop or ping-pong), ScaleTo (with delay and an
 * oncomplete message), ColorTo and FadeTo on the renderer's colour, Stop, Hash and DrawPath. A
 * tween that begins ends the running tween of the same kind on its object. Every ease type runs
 * linearly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every tween runs linearly whatever easetype says, where iTween's default easing is easeOutExpo.
/// Paths are followed in straight segments, where iTween curves through the nodes.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        spring,
        easeInQuad,
        easeOutQuad,
        easeInOutQuad,
        easeInSine,
        easeOutSine,
        easeInOutSine
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    private class Tween
    {
        public string kind;
        public float time;
        public float delay;
        public float elapsed;
        public LoopType loop;
        public List<Vector3> path;
        public Vector3 scale;
        public Color color;
        public float alpha = -1;
        public Color from;
        public string oncomplete;
        public bool begun;
        public bool fromHere;
    }

    private List<Tween> tweens = new List<Tween>();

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
        Tween t = Make("move", args);
        t.path = new List<Vector3>();
        if (args.ContainsKey("path"))
        {
            t.fromHere = args["movetopath"] == null || (bool)args["movetopath"];
            foreach (Transform node in (Transform[])args["path"])
            {
                t.path.Add(node.position);
            }
        }
        else
        {
            t.fromHere = true;
            t.path.Add((Vector3)args["position"]);
        }
        Add(target, t);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Tween t = Make("scale", args);
        t.scale = (Vector3)args["scale"];
        Add(target, t);
    }

    public static void ColorTo(GameObject target, Color color, float time)
    {
        Tween t = Make("color", Hash("time", time));
        t.color = color;
        Add(target, t);
    }

    public static void FadeTo(GameObject target, float alpha, float time)
    {
        Tween t = Make("color", Hash("time", time));
        t.alpha = alpha;
        Add(target, t);
    }

    public static void Stop(GameObject target)
    {
        iTween runner = target.GetComponent<iTween>();
        if (runner)
        {
            runner.tweens.Clear();
        }
    }

    /// <summary>
    /// Draws straight lines between the nodes, where iTween draws the curve it would move along.
    /// </summary>
    public static void DrawPath(Transform[] path)
    {
        for (int i = 0; i + 1 < path.Length; i++)
        {
            Gizmos.DrawLine(path[i].position, path[i + 1].position);
        }
    }

    private static float Number(object value, float otherwise)
    {
        return value == null ? otherwise : System.Convert.ToSingle(value);
    }

    private static Tween Make(string kind, Hashtable args)
    {
        // Only time, delay, oncomplete and looptype are read. Any other key, such as speed, which
        // iTween can use in place of time, is ignored.
        Tween t = new Tween { kind = kind, time = Number(args["time"], 1), delay = Number(args["delay"], 0) };
        t.oncomplete = (string)args["oncomplete"];
        object loop = args["looptype"];
        t.loop = loop == null ? LoopType.none : (LoopType)System.Enum.Parse(typeof(LoopType), loop.ToString(), true);
        return t;
    }

    private static void Add(GameObject target, Tween t)
    {
        iTween runner = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        runner.tweens.Add(t);
        if (t.time <= 0 && t.delay <= 0)
        {
            runner.Run(t, 0);
        }
    }

    void Update()
    {
        foreach (Tween t in tweens.ToArray())
        {
            Run(t, Time.deltaTime);
        }
    }

    private void Run(Tween t, float step)
    {
        t.elapsed += step;
        if (t.elapsed < t.delay || !tweens.Contains(t))
        {
            return;
        }
        if (!t.begun)
        {
            t.begun = true;
            tweens.RemoveAll(other => other != t && other.begun && other.kind == t.kind);
            if (t.fromHere)
            {
                t.path.Insert(0, transform.position);
            }
            else if (t.kind == "scale")
            {
                t.path = new List<Vector3> { transform.localScale, t.scale };
            }
            else if (t.kind == "color" && renderer)
            {
                t.from = renderer.material.color;
                if (t.alpha >= 0)
                {
                    t.color = t.from;
                    t.color.a = t.alpha;
                }
            }
        }
        float f = t.time <= 0 ? 1 : Mathf.Clamp01((t.elapsed - t.delay) / t.time);
        if (t.kind == "move")
        {
            transform.position = Along(t.path, f);
        }
        else if (t.kind == "scale")
        {
            transform.localScale = Vector3.Lerp(t.path[0], t.path[1], f);
        }
        else if (renderer)
        {
            renderer.material.color = Color.Lerp(t.from, t.color, f);
        }
        if (f < 1)
        {
            return;
        }
        if (t.loop == LoopType.none)
        {
            tweens.Remove(t);
            if (t.oncomplete != null)
            {
                Engine.SendTo(gameObject, t.oncomplete);
            }
            return;
        }
        if (t.loop == LoopType.pingPong)
        {
            t.path.Reverse();
        }
        t.elapsed = t.delay;
    }

    private static Vector3 Along(List<Vector3> path, float f)
    {
        float total = 0;
        for (int i = 0; i + 1 < path.Count; i++)
        {
            total += Vector3.Distance(path[i], path[i + 1]);
        }
        float left = f * total;
        for (int i = 0; i + 1 < path.Count; i++)
        {
            float length = Vector3.Distance(path[i], path[i + 1]);
            if (left <= length && length > 0)
            {
                return Vector3.Lerp(path[i], path[i + 1], left / length);
            }
            left -= length;
        }
        return path[path.Count - 1];
    }
}
