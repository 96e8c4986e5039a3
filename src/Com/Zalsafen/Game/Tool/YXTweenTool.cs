using UnityEngine;

namespace Com.Zalsafen.Game.Tool
{
    /// <summary>
    /// Starts NGUI tweens on an object in one call.
    /// </summary>
    public class YXTweenTool
    {
        /// <summary>
        /// Moves the object's local position from from to to in duration seconds; onFinished, when
        /// given, runs at the end.
        /// </summary>
        public static TweenPosition SetTweenPosition(GameObject go, float duration, Vector3 from, Vector3 to, EventDelegate.Callback onFinished)
        {
            TweenPosition tween = UITweener.Begin<TweenPosition>(go, duration);
            tween.from = from;
            tween.to = to;
            tween.Sample(0f, false);
            if (onFinished != null)
            {
                EventDelegate.Add(tween.onFinished, onFinished, true);
            }
            return tween;
        }

        /// <summary>
        /// Turns the object's local rotation from the Euler angles from to to, after delay seconds,
        /// in duration seconds, shaped by method; onFinished, when given, runs at the end.
        /// </summary>
        public static TweenRotation SetTweenRotation(GameObject go, float delay, float duration, Vector3 from, Vector3 to, UITweener.Method method, EventDelegate.Callback onFinished)
        {
            TweenRotation tween = UITweener.Begin<TweenRotation>(go, duration);
            tween.delay = delay;
            tween.method = method;
            tween.from = from;
            tween.to = to;
            if (onFinished != null)
            {
                EventDelegate.Add(tween.onFinished, onFinished, true);
            }
            return tween;
        }
    }
}
