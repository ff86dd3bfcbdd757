/*
 * Wraps LeanTween's static calls as instance methods. Each method passes its arguments straight
 * through and returns LeanTween's LTDescr, so callers can keep configuring the tween. GetInstance
 * lazily creates one shared instance, but the public default constructor lets other instances
 * exist beside it. Of all the members, only DelayedCall(float, Action) is virtual, so only that
 * call can be replaced by a subclass.
 */
using System;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class TweenFactory
    {
        /// <summary>
        /// Null until the first GetInstance call, which creates and stores the shared instance.
        /// </summary>
        private static TweenFactory Instance;
        public static TweenFactory GetInstance()
        {
            if (Instance == null)
            {
                Instance = new TweenFactory();
            }

            return Instance;
        }

        /// <summary>
        /// GameObject overloads act on scene objects, and LTRect overloads act on LeanTween's rect
        /// type. In each pair, only the target type differs.
        /// </summary>
        public LTDescr Alpha(GameObject gameObject, float to, float time)
        {
            return LeanTween.alpha(gameObject, to, time);
        }

        public LTDescr Alpha(LTRect ltRect, float to, float time)
        {
            return LeanTween.alpha(ltRect, to, time);
        }

        public LTDescr AlphaVertex(GameObject gameObject, float to, float time)
        {
            return LeanTween.alphaVertex(gameObject, to, time);
        }

        /// <summary>
        /// Tweens the object's color toward the given value over the given time.
        /// </summary>
        public LTDescr Color(GameObject gameObject, Color to, float time)
        {
            return LeanTween.color(gameObject, to, time);
        }

        /// <summary>
        /// The only virtual member; every other wrapper here always calls LeanTween directly.
        /// </summary>
        public virtual LTDescr DelayedCall(float delayTime, Action callback)
        {
            return LeanTween.delayedCall(delayTime, callback);
        }

        /// <summary>
        /// This overload and the two GameObject overloads below take an Action&lt;object&gt;
        /// callback or tie the call to a GameObject; otherwise each one forwards its arguments
        /// unchanged, like the virtual overload above.
        /// </summary>
        public LTDescr DelayedCall(float delayTime, Action<object> callback)
        {
            return LeanTween.delayedCall(delayTime, callback);
        }

        public LTDescr DelayedCall(GameObject gameObject, float delayTime, Action callback)
        {
            return LeanTween.delayedCall(gameObject, delayTime, callback);
        }

        public LTDescr DelayedCall(GameObject gameObject, float delayTime, Action<object> callback)
        {
            return LeanTween.delayedCall(gameObject, delayTime, callback);
        }

        /// <summary>
        /// Forwards the clip, position and volume unchanged; the second overload also passes a
        /// GameObject.
        /// </summary>
        public LTDescr DelayedSound(AudioClip audio, Vector3 pos, float volume)
        {
            return LeanTween.delayedSound(audio, pos, volume);
        }

        public LTDescr DelayedSound(GameObject gameObject, AudioClip audio, Vector3 pos, float volume)
        {
            return LeanTween.delayedSound(gameObject, audio, pos, volume);
        }

        /// <summary>
        /// Forwards the integer id to LeanTween.description and returns what it finds.
        /// </summary>
        public LTDescr Description(int uniqueId)
        {
            return LeanTween.description(uniqueId);
        }

        /// <summary>
        /// Forwards the rect and delay to LeanTween.destroyAfter.
        /// </summary>
        public LTDescr DestroyAfter(LTRect rect, float delayTime)
        {
            return LeanTween.destroyAfter(rect, delayTime);
        }

        /// <summary>
        /// Vector2 and Vector3 targets move to one position; the Vector3[] overloads hand an array
        /// of points to LeanTween instead.
        /// </summary>
        public LTDescr Move(GameObject gameObject, Vector2 to, float time)
        {
            return LeanTween.move(gameObject, to, time);
        }

        public LTDescr Move(GameObject gameObject, Vector3 to, float time)
        {
            return LeanTween.move(gameObject, to, time);
        }

        public LTDescr Move(GameObject gameObject, Vector3[] to, float time)
        {
            return LeanTween.move(gameObject, to, time);
        }

        public LTDescr Move(LTRect ltRect, Vector2 to, float time)
        {
            return LeanTween.move(ltRect, to, time);
        }

        /// <summary>
        /// Local variants pass the same arguments to LeanTween's moveLocal family rather than its
        /// world-space move calls.
        /// </summary>
        public LTDescr MoveLocal(GameObject gameObject, Vector3 to, float time)
        {
            return LeanTween.moveLocal(gameObject, to, time);
        }

        public LTDescr MoveLocal(GameObject gameObject, Vector3[] to, float time)
        {
            return LeanTween.moveLocal(gameObject, to, time);
        }

        /// <summary>
        /// Each single-axis call forwards one float target for just that axis.
        /// </summary>
        public LTDescr MoveLocalX(GameObject gameObject, float to, float time)
        {
            return LeanTween.moveLocalX(gameObject, to, time);
        }

        public LTDescr MoveLocalY(GameObject gameObject, float to, float time)
        {
            return LeanTween.moveLocalY(gameObject, to, time);
        }

        public LTDescr MoveLocalZ(GameObject gameObject, float to, float time)
        {
            return LeanTween.moveLocalZ(gameObject, to, time);
        }

        /// <summary>
        /// Operates on an LTRect and forwards a Vector2 target to LeanTween.moveMargin.
        /// </summary>
        public LTDescr MoveMargin(LTRect ltRect, Vector2 to, float time)
        {
            return LeanTween.moveMargin(ltRect, to, time);
        }

        /// <summary>
        /// Both spline calls take an array of points, one passed to moveSpline and one to
        /// moveSplineLocal.
        /// </summary>
        public LTDescr MoveSpline(GameObject gameObject, Vector3[] to, float time)
        {
            return LeanTween.moveSpline(gameObject, to, time);
        }

        public LTDescr MoveSplineLocal(GameObject gameObject, Vector3[] to, float time)
        {
            return LeanTween.moveSplineLocal(gameObject, to, time);
        }

        public LTDescr MoveX(GameObject gameObject, float to, float time)
        {
            return LeanTween.moveX(gameObject, to, time);
        }

        public LTDescr MoveY(GameObject gameObject, float to, float time)
        {
            return LeanTween.moveY(gameObject, to, time);
        }

        public LTDescr MoveZ(GameObject gameObject, float to, float time)
        {
            return LeanTween.moveZ(gameObject, to, time);
        }

        /// <summary>
        /// Rotate and RotateLocal take a target rotation, while RotateAround and RotateAroundLocal
        /// take an axis and an amount to add.
        /// </summary>
        public LTDescr Rotate(GameObject gameObject, Vector3 to, float time)
        {
            return LeanTween.rotate(gameObject, to, time);
        }

        public LTDescr Rotate(LTRect ltRect, float to, float time)
        {
            return LeanTween.rotate(ltRect, to, time);
        }

        public LTDescr RotateAround(GameObject gameObject, Vector3 axis, float add, float time)
        {
            return LeanTween.rotateAround(gameObject, axis, add, time);
        }

        public LTDescr RotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time)
        {
            return LeanTween.rotateAroundLocal(gameObject, axis, add, time);
        }

        public LTDescr RotateLocal(GameObject gameObject, Vector3 to, float time)
        {
            return LeanTween.rotateLocal(gameObject, to, time);
        }

        public LTDescr RotateX(GameObject gameObject, float to, float time)
        {
            return LeanTween.rotateX(gameObject, to, time);
        }

        public LTDescr RotateY(GameObject gameObject, float to, float time)
        {
            return LeanTween.rotateY(gameObject, to, time);
        }

        public LTDescr RotateZ(GameObject gameObject, float to, float time)
        {
            return LeanTween.rotateZ(gameObject, to, time);
        }

        /// <summary>
        /// Scale calls forward a full target vector, or a single float for one axis.
        /// </summary>
        public LTDescr Scale(GameObject gameObject, Vector3 to, float time)
        {
            return LeanTween.scale(gameObject, to, time);
        }

        public LTDescr Scale(LTRect ltRect, Vector2 to, float time)
        {
            return LeanTween.scale(ltRect, to, time);
        }

        public LTDescr ScaleX(GameObject gameObject, float to, float time)
        {
            return LeanTween.scaleX(gameObject, to, time);
        }

        public LTDescr ScaleY(GameObject gameObject, float to, float time)
        {
            return LeanTween.scaleY(gameObject, to, time);
        }

        public LTDescr ScaleZ(GameObject gameObject, float to, float time)
        {
            return LeanTween.scaleZ(gameObject, to, time);
        }

        /// <summary>
        /// Value overloads with a callback report each interpolated value between from and to over
        /// time. The overloads without one only pass the object and the endpoints.
        /// </summary>
        public LTDescr Value(GameObject gameObject, Action<Color> callOnUpdate, Color from, Color to, float time)
        {
            return LeanTween.value(gameObject, callOnUpdate, from, to, time);
        }

        public LTDescr Value(GameObject gameObject, Action<float, object> callOnUpdate, float from, float to, float time)
        {
            return LeanTween.value(gameObject, callOnUpdate, from, to, time);
        }

        public LTDescr Value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
        {
            return LeanTween.value(gameObject, callOnUpdate, from, to, time);
        }

        public LTDescr Value(GameObject gameObject, Action<Vector3> callOnUpdate, Vector3 from, Vector3 to, float time)
        {
            return LeanTween.value(gameObject, callOnUpdate, from, to, time);
        }

        public LTDescr Value(GameObject gameObject, Color from, Color to, float time)
        {
            return LeanTween.value(gameObject, from, to, time);
        }

        public LTDescr Value(GameObject gameObject, float from, float to, float time)
        {
            return LeanTween.value(gameObject, from, to, time);
        }

        public LTDescr Value(GameObject gameObject, Vector2 from, Vector2 to, float time)
        {
            return LeanTween.value(gameObject, from, to, time);
        }

        public LTDescr Value(GameObject gameObject, Vector3 from, Vector3 to, float time)
        {
            return LeanTween.value(gameObject, from, to, time);
        }
    }
}
