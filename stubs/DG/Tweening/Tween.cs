// Stand-in for DOTween (DG.Tweening), not the library: a tween's state as DOTweenCYInstruction reads
// it, moved by Goto(elapsed) for a duration and a number of loops (-1: endless), and Kill.
namespace DG.Tweening
{
    public class Tween
    {
        public bool active = true;
        public bool playedOnce;
        public float position;
        internal int completedLoops;
        internal bool complete;
        readonly float duration;
        readonly int loops;

        public Tween(float duration, int loops)
        {
            this.duration = duration;
            this.loops = loops;
        }

        public void Goto(float elapsed)
        {
            if (!active) return;
            var played = (int)(elapsed / duration);
            complete = loops >= 0 && played >= loops;
            completedLoops = complete ? loops : played;
            position = complete ? duration : elapsed - played * duration;
            playedOnce |= elapsed > 0;
        }

        public void Kill() => active = false;
    }

    public static class TweenExtensions
    {
        public static bool IsComplete(this Tween t) => t.complete;
        public static int CompletedLoops(this Tween t) => t.completedLoops;
    }
}
