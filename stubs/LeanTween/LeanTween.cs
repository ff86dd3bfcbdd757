// Stand-in for the LeanTween plug-in's static entry point: starts tweens and runs them in the player loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
    private static readonly List<LTDescr> Active = new List<LTDescr>();
    private static LeanTweenRunner Runner;
    private static int NextId;

    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        CanvasGroup group = gameObject.GetComponent<CanvasGroup>();
        if (group == null)
        {
            return alphaVertex(gameObject, to, time);
        }
        return Push(gameObject, time, () =>
        {
            float from = group.alpha;
            return r => group.alpha = Lerp(from, to, r);
        });
    }

    public static LTDescr alpha(LTRect ltRect, float to, float time)
    {
        return Push(null, time, () =>
        {
            float from = ltRect.alpha;
            return r => ltRect.alpha = Lerp(from, to, r);
        });
    }

    public static LTDescr alphaVertex(GameObject gameObject, float to, float time)
    {
        return TweenColors(gameObject, time, c => new Color(c.r, c.g, c.b, to));
    }

    public static LTDescr color(GameObject gameObject, Color to, float time)
    {
        return TweenColors(gameObject, time, c => to);
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return Push(null, delayTime, null).setOnComplete(callback);
    }

    public static LTDescr delayedCall(float delayTime, Action<object> callback)
    {
        return Push(null, delayTime, null).setOnComplete(callback, null);
    }

    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
    {
        return Push(gameObject, delayTime, null).setOnComplete(callback);
    }

    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action<object> callback)
    {
        return Push(gameObject, delayTime, null).setOnComplete(callback, null);
    }

    /// <summary>
    /// This stub plays no sound: the tween only completes on the next step. LeanTween plays the
    /// clip at the position and volume given.
    /// </summary>
    public static LTDescr delayedSound(AudioClip audio, Vector3 pos, float volume)
    {
        return Push(null, 0f, null);
    }

    public static LTDescr delayedSound(GameObject gameObject, AudioClip audio, Vector3 pos, float volume)
    {
        return Push(gameObject, 0f, null);
    }

    public static LTDescr description(int uniqueId)
    {
        return Active.Find(d => d.uniqueId == uniqueId);
    }

    /// <summary>
    /// This stub ignores the rect and only waits out the delay. LeanTween destroys the rect when
    /// the delay ends.
    /// </summary>
    public static LTDescr destroyAfter(LTRect rect, float delayTime)
    {
        return Push(null, delayTime, null);
    }

    public static LTDescr move(GameObject gameObject, Vector2 to, float time)
    {
        return move(gameObject, new Vector3(to.x, to.y, gameObject.transform.position.z), time);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, () =>
        {
            Vector3 from = t.position;
            return r => t.position = Vector3.LerpUnclamped(from, to, r);
        });
    }

    public static LTDescr move(GameObject gameObject, Vector3[] to, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, () => r => t.position = Bezier(to, r));
    }

    public static LTDescr move(LTRect ltRect, Vector2 to, float time)
    {
        return Push(null, time, () =>
        {
            Rect from = ltRect.rect;
            return r => ltRect.rect = new Rect(Lerp(from.x, to.x, r), Lerp(from.y, to.y, r), ltRect.rect.width, ltRect.rect.height);
        });
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, () =>
        {
            Vector3 from = t.localPosition;
            return r => t.localPosition = Vector3.LerpUnclamped(from, to, r);
        });
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3[] to, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, () => r => t.localPosition = Bezier(to, r));
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        return TweenAxis(gameObject, to, time, 0, t => t.localPosition, (t, v) => t.localPosition = v);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        return TweenAxis(gameObject, to, time, 1, t => t.localPosition, (t, v) => t.localPosition = v);
    }

    public static LTDescr moveLocalZ(GameObject gameObject, float to, float time)
    {
        return TweenAxis(gameObject, to, time, 2, t => t.localPosition, (t, v) => t.localPosition = v);
    }

    public static LTDescr moveMargin(LTRect ltRect, Vector2 to, float time)
    {
        return Push(null, time, () =>
        {
            Vector2 from = ltRect.margin;
            return r => ltRect.margin = new Vector2(Lerp(from.x, to.x, r), Lerp(from.y, to.y, r));
        });
    }

    public static LTDescr moveSpline(GameObject gameObject, Vector3[] to, float time)
    {
        Transform t = gameObject.transform;
        CheckSpline(to);
        return Push(gameObject, time, () => r => t.position = Spline(to, r));
    }

    public static LTDescr moveSplineLocal(GameObject gameObject, Vector3[] to, float time)
    {
        Transform t = gameObject.transform;
        CheckSpline(to);
        return Push(gameObject, time, () => r => t.localPosition = Spline(to, r));
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        return TweenAxis(gameObject, to, time, 0, t => t.position, (t, v) => t.position = v);
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        return TweenAxis(gameObject, to, time, 1, t => t.position, (t, v) => t.position = v);
    }

    public static LTDescr moveZ(GameObject gameObject, float to, float time)
    {
        return TweenAxis(gameObject, to, time, 2, t => t.position, (t, v) => t.position = v);
    }

    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, () =>
        {
            Vector3 from = t.eulerAngles;
            Vector3 end = from + new Vector3(AngleStep(from.x, to.x), AngleStep(from.y, to.y), AngleStep(from.z, to.z));
            return r => t.eulerAngles = Vector3.LerpUnclamped(from, end, r);
        });
    }

    public static LTDescr rotate(LTRect ltRect, float to, float time)
    {
        return Push(null, time, () =>
        {
            float from = ltRect.rotation;
            return r => ltRect.rotation = Lerp(from, to, r);
        });
    }

    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, () =>
        {
            Quaternion from = t.rotation;
            return r => t.rotation = Quaternion.AngleAxis(add * r, axis) * from;
        });
    }

    public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, () =>
        {
            Quaternion from = t.localRotation;
            return r => t.localRotation = from * Quaternion.AngleAxis(add * r, axis);
        });
    }

    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, () =>
        {
            Vector3 from = t.localEulerAngles;
            Vector3 end = from + new Vector3(AngleStep(from.x, to.x), AngleStep(from.y, to.y), AngleStep(from.z, to.z));
            return r => t.localEulerAngles = Vector3.LerpUnclamped(from, end, r);
        });
    }

    public static LTDescr rotateX(GameObject gameObject, float to, float time)
    {
        return TweenAxis(gameObject, to, time, 0, t => t.eulerAngles, (t, v) => t.eulerAngles = v, true);
    }

    public static LTDescr rotateY(GameObject gameObject, float to, float time)
    {
        return TweenAxis(gameObject, to, time, 1, t => t.eulerAngles, (t, v) => t.eulerAngles = v, true);
    }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        return TweenAxis(gameObject, to, time, 2, t => t.eulerAngles, (t, v) => t.eulerAngles = v, true);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, () =>
        {
            Vector3 from = t.localScale;
            return r => t.localScale = Vector3.LerpUnclamped(from, to, r);
        });
    }

    public static LTDescr scale(LTRect ltRect, Vector2 to, float time)
    {
        return Push(null, time, () =>
        {
            Rect from = ltRect.rect;
            return r => ltRect.rect = new Rect(ltRect.rect.x, ltRect.rect.y, Lerp(from.width, to.x, r), Lerp(from.height, to.y, r));
        });
    }

    public static LTDescr scaleX(GameObject gameObject, float to, float time)
    {
        return TweenAxis(gameObject, to, time, 0, t => t.localScale, (t, v) => t.localScale = v);
    }

    public static LTDescr scaleY(GameObject gameObject, float to, float time)
    {
        return TweenAxis(gameObject, to, time, 1, t => t.localScale, (t, v) => t.localScale = v);
    }

    public static LTDescr scaleZ(GameObject gameObject, float to, float time)
    {
        return TweenAxis(gameObject, to, time, 2, t => t.localScale, (t, v) => t.localScale = v);
    }

    public static LTDescr value(GameObject gameObject, Action<Color> callOnUpdate, Color from, Color to, float time)
    {
        return Push(gameObject, time, () => r => callOnUpdate(Color.LerpUnclamped(from, to, r)));
    }

    public static LTDescr value(GameObject gameObject, Action<float, object> callOnUpdate, float from, float to, float time)
    {
        return Push(gameObject, time, () => r => callOnUpdate(Lerp(from, to, r), null));
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Push(gameObject, time, () => r => callOnUpdate(Lerp(from, to, r)));
    }

    public static LTDescr value(GameObject gameObject, Action<Vector3> callOnUpdate, Vector3 from, Vector3 to, float time)
    {
        return Push(gameObject, time, () => r => callOnUpdate(Vector3.LerpUnclamped(from, to, r)));
    }

    /// <summary>
    /// These four overloads apply nothing in this stub, and it offers no setOnUpdate, so they only
    /// wait out the time before the completion callbacks run. In LeanTween the tweened value
    /// reaches callbacks set with setOnUpdate.
    /// </summary>
    public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
    {
        return Push(gameObject, time, null);
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        return Push(gameObject, time, null);
    }

    public static LTDescr value(GameObject gameObject, Vector2 from, Vector2 to, float time)
    {
        return Push(gameObject, time, null);
    }

    public static LTDescr value(GameObject gameObject, Vector3 from, Vector3 to, float time)
    {
        return Push(gameObject, time, null);
    }

    internal static void Remove(LTDescr descr)
    {
        descr.Running = false;
        Active.Remove(descr);
    }

    internal static void Advance(float deltaTime)
    {
        foreach (LTDescr d in Active.ToArray())
        {
            if (!d.Running)
            {
                continue;
            }
            if (d.HasTarget && d.Target == null)
            {
                Remove(d);
                continue;
            }
            try
            {
                Step(d, deltaTime);
            }
            catch (Exception e)
            {
                Remove(d);
                Debug.LogException(e);
            }
        }
    }

    private static void Step(LTDescr d, float deltaTime)
    {
        if (d.delay > 0f)
        {
            d.delay -= deltaTime;
            if (d.delay > 0f)
            {
                return;
            }
            deltaTime = -d.delay;
            d.delay = 0f;
        }
        if (!d.Started)
        {
            d.Started = true;
            d.Begin?.Invoke();
        }
        d.Passed += deltaTime;
        bool done = d.Passed >= d.Time;
        d.Apply?.Invoke(done ? 1f : Ease(d.tweenType, d.Passed / d.Time));
        if (done && d.Running)
        {
            Remove(d);
            d.onComplete?.Invoke();
            d.onCompleteObject?.Invoke(d.onCompleteParam);
        }
    }

    private static LTDescr Push(GameObject target, float time, Func<Action<float>> start)
    {
        if (Runner == null)
        {
            GameObject runnerObject = new GameObject("~LeanTween");
            UnityEngine.Object.DontDestroyOnLoad(runnerObject);
            Runner = runnerObject.AddComponent<LeanTweenRunner>();
        }
        LTDescr d = new LTDescr(++NextId) { Time = time, Target = target, HasTarget = (object)target != null, Running = true };
        if (start != null)
        {
            d.Begin = () => d.Apply = start();
        }
        Active.Add(d);
        return d;
    }

    private static LTDescr TweenAxis(GameObject gameObject, float to, float time, int axis, Func<Transform, Vector3> get, Action<Transform, Vector3> set, bool angle = false)
    {
        Transform t = gameObject.transform;
        return Push(gameObject, time, () =>
        {
            float from = get(t)[axis];
            float end = angle ? from + AngleStep(from, to) : to;
            return r =>
            {
                Vector3 v = get(t);
                v[axis] = Lerp(from, end, r);
                set(t, v);
            };
        });
    }

    private static LTDescr TweenColors(GameObject gameObject, float time, Func<Color, Color> target)
    {
        return Push(gameObject, time, () =>
        {
            Graphic[] graphics = gameObject.GetComponentsInChildren<Graphic>();
            Color[] from = Array.ConvertAll(graphics, g => g.color);
            return r =>
            {
                for (int i = 0; i < graphics.Length; i++)
                {
                    if (graphics[i] != null)
                    {
                        graphics[i].color = Color.LerpUnclamped(from[i], target(from[i]), r);
                    }
                }
            };
        });
    }

    private static float Lerp(float from, float to, float r)
    {
        return from + (to - from) * r;
    }

    private static float AngleStep(float from, float to)
    {
        float d = (to - from) % 360f;
        return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
    }

    private static Vector3 Bezier(Vector3[] pts, float r)
    {
        int count = pts.Length / 4;
        int s = Math.Min(Math.Max((int)(r * count), 0), count - 1);
        float u = r * count - s;
        float v = 1f - u;
        Vector3 a = pts[s * 4], b = pts[s * 4 + 2], c = pts[s * 4 + 1], d = pts[s * 4 + 3];
        return a * (v * v * v) + b * (3f * v * v * u) + c * (3f * v * u * u) + d * (u * u * u);
    }

    private static void CheckSpline(Vector3[] pts)
    {
        if (pts == null || pts.Length < 4)
        {
            throw new ArgumentException("A spline needs at least 4 points: a control point, the path, and a control point.");
        }
    }

    private static Vector3 Spline(Vector3[] pts, float r)
    {
        int count = pts.Length - 3;
        int s = Math.Min(Math.Max((int)(r * count), 0), count - 1);
        float u = r * count - s;
        Vector3 a = pts[s], b = pts[s + 1], c = pts[s + 2], d = pts[s + 3];
        return 0.5f * (2f * b + (c - a) * u + (2f * a - 5f * b + 4f * c - d) * (u * u) + (3f * b - a - 3f * c + d) * (u * u * u));
    }

    internal static float Ease(LeanTweenType type, float t)
    {
        string name = type.ToString();
        if (name.StartsWith("easeInOut"))
        {
            string family = name.Substring(9);
            return t < 0.5f ? EaseIn(family, 2f * t) / 2f : 1f - EaseIn(family, 2f - 2f * t) / 2f;
        }
        if (name.StartsWith("easeIn"))
        {
            return EaseIn(name.Substring(6), t);
        }
        if (name.StartsWith("easeOut"))
        {
            return 1f - EaseIn(name.Substring(7), 1f - t);
        }
        // Any other type, such as easeSpring or punch, runs linear in this stub. LeanTween gives
        // those types their own curves.
        return t;
    }

    private static float EaseIn(string family, float t)
    {
        switch (family)
        {
            case "Quad": return t * t;
            case "Cubic": return t * t * t;
            case "Quart": return t * t * t * t;
            case "Quint": return t * t * t * t * t;
            case "Sine": return 1f - (float)Math.Cos(t * Math.PI / 2.0);
            case "Expo": return t <= 0f ? 0f : (float)Math.Pow(2.0, 10.0 * (t - 1f));
            case "Circ": return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));
            case "Back": return t * t * (2.70158f * t - 1.70158f);
            case "Elastic": return t <= 0f || t >= 1f ? t : -(float)(Math.Pow(2.0, 10.0 * (t - 1f)) * Math.Sin((t - 1.075f) * 2.0 * Math.PI / 0.3));
            case "Bounce": return 1f - BounceOut(1f - t);
            default: return t;
        }
    }

    private static float BounceOut(float t)
    {
        if (t < 1f / 2.75f)
        {
            return 7.5625f * t * t;
        }
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
