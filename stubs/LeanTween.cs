// Replacement for the LeanTween tween library: delayed calls and local-y moves, advanced each frame on scaled time.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    easeOutQuad
}

/// <summary>
/// Tweens run on a behaviour of their own (made on first use, again if it was destroyed) and send
/// their message with SendMessage when they end; tweens of destroyed objects are dropped.
/// </summary>
public static class LeanTween
{
    private static readonly List<Tween> tweens = new List<Tween>();
    private static Runner runner;

    private sealed class Tween
    {
        public GameObject go;
        public float duration;
        public float passed;
        public bool moves;
        public float fromY;
        public float toY;
        public bool easeOutQuad;
        public string onComplete;
        public bool done;
    }

    private sealed class Runner : MonoBehaviour
    {
        void Update()
        {
            step(Time.deltaTime);
        }
    }

    /// <summary>Sends `callback` to the object after `delayTime` seconds.</summary>
    public static void delayedCall(GameObject gameObject, float delayTime, string callback)
    {
        delayedCall(gameObject, delayTime, callback, null);
    }

    public static void delayedCall(GameObject gameObject, float delayTime, string callback, Hashtable optional)
    {
        Tween tween = new Tween();
        tween.go = gameObject;
        tween.duration = delayTime;
        tween.onComplete = callback;
        add(tween);
    }

    /// <summary>Moves the object's local y to `to` over `time` seconds; "ease" and "onComplete" are read from the table.</summary>
    public static void moveLocalY(GameObject gameObject, float to, float time, Hashtable optional)
    {
        Tween tween = new Tween();
        tween.go = gameObject;
        tween.duration = time;
        tween.moves = true;
        tween.fromY = gameObject.transform.localPosition.y;
        tween.toY = to;
        if (optional != null)
        {
            tween.easeOutQuad = optional["ease"] is LeanTweenType && (LeanTweenType)optional["ease"] == LeanTweenType.easeOutQuad;
            tween.onComplete = optional["onComplete"] as string;
        }
        add(tween);
    }

    /// <summary>Drops every tween of the object.</summary>
    public static void cancel(GameObject gameObject)
    {
        foreach (Tween tween in tweens)
        {
            if (ReferenceEquals(tween.go, gameObject))
            {
                tween.done = true;
            }
        }
        tweens.RemoveAll(t => t.done);
    }

    private static void add(Tween tween)
    {
        if (runner == null)
        {
            tweens.Clear();
            runner = new GameObject("LeanTween").AddComponent<Runner>();
        }
        tweens.Add(tween);
    }

    private static void step(float dt)
    {
        foreach (Tween tween in tweens.ToArray())
        {
            if (tween.done)
            {
                continue;
            }
            if (tween.go == null)
            {
                tween.done = true;
                continue;
            }
            tween.passed += dt;
            float k = tween.duration > 0f ? Mathf.Clamp01(tween.passed / tween.duration) : 1f;
            if (tween.moves)
            {
                float eased = tween.easeOutQuad ? k * (2f - k) : k;
                Vector3 p = tween.go.transform.localPosition;
                p.y = tween.fromY + (tween.toY - tween.fromY) * eased;
                tween.go.transform.localPosition = p;
            }
            if (k >= 1f)
            {
                tween.done = true;
                if (tween.onComplete != null)
                {
                    tween.go.SendMessage(tween.onComplete);
                }
            }
        }
        tweens.RemoveAll(t => t.done);
    }
}
