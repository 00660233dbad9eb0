/*
 * Wraps a Tween in Unity CustomYieldInstruction classes so a coroutine can yield until the tween
 * reaches a given state. Unity checks keepWaiting each frame; each class stops waiting as soon as
 * the tween is no longer active, as well as when its own condition is met.
 */
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// C# CustomYieldInstructions shortcuts
    /// </summary>
    public static class DOTweenCYInstruction
    {
        public class WaitForCompletion : CustomYieldInstruction
        {
            private readonly Tween t;

            public WaitForCompletion(Tween tween)
            {
                t = tween;
            }

            public override bool keepWaiting => t.active && !t.IsComplete();
        }

        public class WaitForRewind : CustomYieldInstruction
        {
            private readonly Tween t;

            public WaitForRewind(Tween tween)
            {
                t = tween;
            }

            /// <summary>
            /// Waits until the tween has played once and its position is back at zero or below; the
            /// loop factor is at least 1, so only the sign of the position matters.
            /// </summary>
            public override bool keepWaiting => t.active && (!t.playedOnce || t.position * (t.CompletedLoops() + 1) > 0);
        }

        public class WaitForKill : CustomYieldInstruction
        {
            private readonly Tween t;

            public WaitForKill(Tween tween)
            {
                t = tween;
            }

            public override bool keepWaiting => t.active;
        }

        public class WaitForElapsedLoops : CustomYieldInstruction
        {
            private readonly Tween t;
            private readonly int elapsedLoops;

            public WaitForElapsedLoops(Tween tween, int elapsedLoops)
            {
                t = tween;
                this.elapsedLoops = elapsedLoops;
            }

            /// <summary>
            /// Example: with elapsedLoops 2 it stops waiting once CompletedLoops reaches 2.
            /// </summary>
            public override bool keepWaiting => t.active && t.CompletedLoops() < this.elapsedLoops;
        }

        public class WaitForPosition : CustomYieldInstruction
        {
            private readonly Tween t;
            private readonly float position;

            public WaitForPosition(Tween tween, float position)
            {
                t = tween;
                this.position = position;
            }

            /// <summary>
            /// The target is compared with position times (completed loops + 1): a target of 3 is
            /// reached at position 1.5 after one completed loop.
            /// </summary>
            public override bool keepWaiting => t.active && t.position * (t.CompletedLoops() + 1) < position;
        }

        public class WaitForStart : CustomYieldInstruction
        {
            private readonly Tween t;

            public WaitForStart(Tween tween)
            {
                t = tween;
            }

            public override bool keepWaiting => t.active && !t.playedOnce;
        }
    }
}
