// Replacement for DOTween (not its code): only Transform.DOMove and the members of Tween that
// src/DG/Tweening/DOTweenCYInstruction.cs reads. A tween moves its transform frame by frame and is
// killed when it completes.
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal Transform target;
        internal Vector3 from, to;
        internal float duration;
        internal int completedLoops;

        /// <summary>
        /// False once the tween is killed.
        /// </summary>
        public bool active = true;
        public bool playedOnce;
        /// <summary>
        /// Time elapsed in the current loop.
        /// </summary>
        public float position;

        /// <summary>
        /// Advances one frame; false once it has completed and been killed.
        /// </summary>
        internal bool Step()
        {
            playedOnce = true;
            position = Mathf.Clamp(position + Time.deltaTime, 0, duration);
            target.position = from + (to - from) * (duration > 0 ? position / duration : 1);
            if (position < duration) return true;
            completedLoops = 1;
            active = false;
            return false;
        }
    }

    public static class TweenExtensions
    {
        public static bool IsComplete(this Tween t) => t.completedLoops > 0;

        public static int CompletedLoops(this Tween t) => t.completedLoops;
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Moves the transform from where it is to endValue over duration seconds.
        /// </summary>
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var t = new Tween { target = target, from = target.position, to = endValue, duration = duration };
            Engine.tweens.Add(t);
            return t;
        }
    }
}
