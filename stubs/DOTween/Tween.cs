// Stand-in for DOTween's DG.Tweening.Tween and Tweener (tweening library): one animation, stepped by DOTween's ticker.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad
    }

    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onStart;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        // Fires at the end of each loop, the last one included.
        internal TweenCallback onStepComplete;
        // Kept for callers; this stand-in has no Rewind or backwards play, so it never fires.
        internal TweenCallback onRewind;
        internal bool killed;

        private readonly float _duration;
        private readonly Action _begin;
        private readonly Action<float> _apply;
        private bool _started;
        private float _waited;
        private float _elapsed;
        private int _loopsDone;

        internal Tween(object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            _duration = duration;
            _begin = begin;
            _apply = apply;
        }

        // True when the target is an engine object that has been destroyed.
        internal bool TargetGone
        {
            get { return target is UnityEngine.Object o && o == null; }
        }

        internal void Step(float dt)
        {
            if (_waited < delay)
            {
                _waited += dt;
                if (_waited < delay)
                {
                    return;
                }
                dt = _waited - delay;
            }
            if (!Start())
            {
                return;
            }
            _elapsed += dt;
            if (_duration <= 0f || (loops > 0 && _elapsed >= _duration * loops))
            {
                Finish();
                return;
            }
            int loop = (int)(_elapsed / _duration);
            for (; _loopsDone < loop; _loopsDone++)
            {
                onStepComplete?.Invoke();
            }
            float f = (_elapsed - loop * _duration) / _duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                f = 1f - f;
            }
            _apply(Evaluate(f));
            onUpdate?.Invoke();
        }

        // Jumps to the end and fires OnComplete (endless loops are only stopped).
        internal void Complete()
        {
            if (loops < 0)
            {
                killed = true;
                return;
            }
            if (Start())
            {
                Finish();
            }
        }

        // Captures the start values once; false if OnStart killed the tween.
        private bool Start()
        {
            if (!_started)
            {
                _started = true;
                _begin?.Invoke();
                onStart?.Invoke();
            }
            return !killed;
        }

        private void Finish()
        {
            bool backAtStart = _duration > 0f && loopType == LoopType.Yoyo && loops % 2 == 0;
            _apply(Evaluate(backAtStart ? 0f : 1f));
            onUpdate?.Invoke();
            killed = true;
            onStepComplete?.Invoke();
            onComplete?.Invoke();
        }

        private float Evaluate(float f)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return f;
                case Ease.InQuad:
                    return f * f;
                default:
                    return f * (2f - f);
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(object target, float duration, Action begin, Action<float> apply)
            : base(target, duration, begin, apply)
        {
        }
    }
}
