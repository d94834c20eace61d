/*
 * Coroutine yield instructions that wait on a DOTween tween. Unity polls keepWaiting every frame
 * and resumes the coroutine once it returns false. Every condition tests t.active first, so
 * killing the tween always ends the wait. Usage: yield return new
 * DOTweenCYInstruction.WaitForCompletion(tween).
 */
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Helper that allows to wait for tween events when using coroutines
    /// </summary>
    public static class DOTweenCYInstruction
    {
        /// <summary>Waits until the tween is killed or complete
        /// (unless the tween has infinite loops, in which case it will wait forever)</summary>
        public class WaitForCompletion : CustomYieldInstruction
        {
            /// <summary>
            /// The tween being polled; set once in the constructor.
            /// </summary>
            private readonly Tween t;

            public WaitForCompletion(Tween tween)
            {
                t = tween;
            }

            /// <summary>
            /// A tween with infinite loops never reports complete, so the wait ends only when the
            /// tween is killed.
            /// </summary>
            public override bool keepWaiting => t.active && !t.IsComplete();
        }

        /// <summary>Waits until the tween is killed or rewinded</summary>
        public class WaitForRewind : CustomYieldInstruction
        {
            private readonly Tween t;

            public WaitForRewind(Tween tween)
            {
                t = tween;
            }

            /// <summary>
            /// Keeps waiting until the tween has played once, then until position times
            /// (CompletedLoops + 1) is 0. Example: at position 0 with 0 completed loops the product
            /// is 0 and the coroutine resumes; at position 0.3 it is still positive and the wait
            /// continues.
            /// </summary>
            public override bool keepWaiting => t.active && (!t.playedOnce || t.position * (t.CompletedLoops() + 1) > 0);
        }
    
        /// <summary>Waits until the tween is killed</summary>
        public class WaitForKill : CustomYieldInstruction
        {
            private readonly Tween t;

            public WaitForKill(Tween tween)
            {
                t = tween;
            }

            public override bool keepWaiting => t.active;
        }
    
        /// <summary>Waits until the tween is killed or has gone through the given amount of loops
        /// (meaning loops from the tween's STARTUP, and NOT including those in the first play)
        /// <para>Example: tween has 2 loops and you use WaitForElapsedLoops(1), the instruction will return when
        /// the second loop has started (indipendently from the fact that it's half complete or complete)</para></summary>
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
            /// Example: with elapsedLoops 1, CompletedLoops is 0 during the first play, and the
            /// wait ends on the frame it reaches 1.
            /// </summary>
            public override bool keepWaiting => t.active && t.CompletedLoops() < elapsedLoops;
        }
    
        /// <summary>Waits until the tween is killed or reaches/passes the given position
        /// (loops included, loops from the tween's STARTUP only and NOT including those in the first play).
        /// <para>Example: tween has 2 loops and you use WaitForPosition(1.5), the instruction will return when
        /// the second loop reaches/passes the halfway mark, only counting the loops and not the first play</para></summary>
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
            /// Compares position times (CompletedLoops + 1) with the target. Example: target 1.5,
            /// position 0.5 after one completed loop gives 0.5 × 2 = 1.0, so it keeps waiting;
            /// position 0.8 gives 1.6, so it resumes.
            /// </summary>
            public override bool keepWaiting => t.active && t.position * (t.CompletedLoops() + 1) < position;
        }
    
        /// <summary>Waits until the tween is killed or has a delay set and that delay is finished playing</summary>
        public class WaitForStart : CustomYieldInstruction
        {
            private readonly Tween t;

            public WaitForStart(Tween tween)
            {
                t = tween;
            }

            /// <summary>
            /// playedOnce becomes true once any start delay has finished, which releases the wait.
            /// </summary>
            public override bool keepWaiting => t.active && !t.playedOnce;
        }
    }
}
