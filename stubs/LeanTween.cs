// Stand-in for the LeanTween tween library: moves and values that run over frame time and then
// call their completion, and numbered events with listeners.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Only three ease types exist in this stub, while the LeanTween library's LeanTweenType offers
/// many more, such as easeInOutQuad and easeOutBounce.
/// </summary>
public enum LeanTweenType
{
    linear,
    easeInQuad,
    easeOutQuad
}

public class LTEvent
{
    public int id;
}

/// <summary>
/// This stub's LTDescr has only the ease and completion setters, while the library's LTDescr also
/// has others such as setDelay and setLoopPingPong.
/// </summary>
public class LTDescr
{
    internal GameObject target;
    internal float duration;
    internal float elapsed;
    internal Action<float> apply;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action onComplete;
    internal Action<object> onCompleteWithParam;
    internal object onCompleteParam;

    public LTDescr setEase(LeanTweenType easeType) {
        ease = easeType;
        return this;
    }

    public LTDescr setOnComplete(Action action) {
        onComplete = action;
        return this;
    }

    public LTDescr setOnComplete(Action<object> action) {
        onCompleteWithParam = action;
        return this;
    }

    public LTDescr setOnCompleteParam(object param) {
        onCompleteParam = param;
        return this;
    }
}

public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static readonly List<(GameObject caller, int id, Action<LTEvent> handler)> listeners = new List<(GameObject, int, Action<LTEvent>)>();

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) {
        var from = gameObject.transform.position;
        return Add(gameObject, time, t => gameObject.transform.position = from + (to - from) * t);
    }

    public static LTDescr value(GameObject gameObject, Action<Vector2> callOnUpdate, Vector2 from, Vector2 to, float time) {
        return Add(gameObject, time, t => callOnUpdate(from + (to - from) * t));
    }

    private static LTDescr Add(GameObject target, float time, Action<float> apply) {
        var tween = new LTDescr { target = target, duration = time, apply = apply };
        tweens.Add(tween);
        return tween;
    }

    internal static void Tick(float seconds) {
        foreach(var tween in tweens.ToList()) {
            if(tween.target == null) {
                tweens.Remove(tween);
                continue;
            }
            tween.elapsed += seconds;
            var t = Math.Min(1f, tween.elapsed / tween.duration);
            tween.apply(tween.ease == LeanTweenType.easeInQuad ? t * t : tween.ease == LeanTweenType.easeOutQuad ? t * (2f - t) : t);
            if(t >= 1f) {
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
                tween.onCompleteWithParam?.Invoke(tween.onCompleteParam);
            }
        }
    }

    public static void addListener(GameObject caller, int eventId, Action<LTEvent> callback) {
        listeners.Add((caller, eventId, callback));
    }

    /// <summary>
    /// Calls the listeners of the event whose objects still exist, in the order added.
    /// </summary>
    public static void dispatchEvent(int eventId) {
        listeners.RemoveAll(l => l.caller == null);
        foreach(var listener in listeners.Where(l => l.id == eventId).ToList()) {
            listener.handler(new LTEvent { id = eventId });
        }
    }

    internal static void Clear() {
        tweens.Clear();
        listeners.Clear();
    }
}
