// Stand-in for DOTween's DG.Tweening.ShortcutExtensions (tweening library): tweens on Transform and Camera, DOKill on components.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = default(Vector3);
            return Make(target, duration, () => start = target.position, p => target.position = Lerp(start, endValue, p));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = default(Vector3);
            return Make(target, duration, () => start = target.localPosition, p => target.localPosition = Lerp(start, endValue, p));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float start = 0f;
            return Make(target, duration, () => start = target.localPosition.y, p =>
            {
                Vector3 v = target.localPosition;
                target.localPosition = new Vector3(v.x, start + (endValue - start) * p, v.z);
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = default(Vector3);
            return Make(target, duration, () => start = target.localScale, p => target.localScale = Lerp(start, endValue, p));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        // Turns each axis the short way round, from the Euler angles at start.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = default(Vector3);
            Vector3 change = default(Vector3);
            return Make(target, duration, () =>
            {
                start = target.eulerAngles;
                change = new Vector3(Shortest(endValue.x - start.x), Shortest(endValue.y - start.y), Shortest(endValue.z - start.z));
            }, p => target.eulerAngles = new Vector3(start.x + change.x * p, start.y + change.y * p, start.z + change.z * p));
        }

        // Moves in a straight line to endValue while making numJumps hops of height jumpPower on the world Y axis.
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            int jumps = Math.Max(1, numJumps);
            Vector3 start = default(Vector3);
            // Unlike DOTween, whose DOJump returns a Sequence, this stub returns a single Tweener.
            return Make(target, duration, () => start = target.position, p =>
            {
                float hop = p * jumps;
                hop -= (float)Math.Floor(hop);
                Vector3 v = Lerp(start, endValue, p);
                target.position = new Vector3(v.x, v.y + jumpPower * 4f * hop * (1f - hop), v.z);
            });
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            float start = 0f;
            return Make(target, duration, () => start = target.orthographicSize, p => target.orthographicSize = start + (endValue - start) * p);
        }

        // Kills the tweens whose target is this component, without completing them.
        public static int DOKill(this Component target)
        {
            // DOTween's DOKill also takes an optional complete flag; this one has none, so callers
            // cannot complete the tweens through it.
            return DOTween.Kill(target);
        }

        internal static Tweener Make(object target, float duration, Action begin, Action<float> apply)
        {
            return DOTween.Add(new Tweener(target, duration, begin, apply));
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float p)
        {
            return new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p);
        }

        private static float Shortest(float delta)
        {
            delta %= 360f;
            if (delta > 180f)
            {
                delta -= 360f;
            }
            else if (delta < -180f)
            {
                delta += 360f;
            }
            return delta;
        }
    }
}
