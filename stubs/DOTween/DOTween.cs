// Stand-in for DOTween's DG.Tweening.DOTween (tweening library): generic tweens, kill by target, and the list the ticker steps.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();
        private static readonly List<Tween> _added = new List<Tween>();
        private static DOTweenComponent _ticker;
        private static bool _updating;

        static DOTween()
        {
            Engine.Resetting += () =>
            {
                _tweens.Clear();
                _added.Clear();
                _ticker = null;
                _updating = false;
            };
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = 0f;
            return Add(new Tweener(null, duration, () => start = getter(), p => setter(start + (endValue - start) * p)));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int start = 0;
            return Add(new Tweener(null, duration, () => start = getter(),
                p => setter((int)Math.Round(start + (endValue - start) * (double)p))));
        }

        // Removes every tween whose target is the given object; with complete, they jump to their end first.
        public static int Kill(object target, bool complete = false)
        {
            int count = 0;
            foreach (List<Tween> list in new[] { _tweens, _added })
            {
                for (int i = 0; i < list.Count; i++)
                {
                    Tween t = list[i];
                    // Only the target is matched; DOTween's Kill also matches tween ids, which
                    // this stub does not keep.
                    if (t.killed || t.target == null || !ReferenceEquals(t.target, target))
                    {
                        continue;
                    }
                    count++;
                    if (complete)
                    {
                        try
                        {
                            t.Complete();
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                    t.killed = true;
                }
            }
            if (!_updating)
            {
                _tweens.RemoveAll(t => t.killed);
                _added.RemoveAll(t => t.killed);
            }
            return count;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (_ticker == null)
            {
                GameObject go = new GameObject("[DOTween]");
                _ticker = go.AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            (_updating ? _added : _tweens).Add(tween);
            return tween;
        }

        internal static void Tick(DOTweenComponent ticker, float dt)
        {
            if (!ReferenceEquals(ticker, _ticker) || _updating)
            {
                return;
            }
            _updating = true;
            try
            {
                for (int i = 0; i < _tweens.Count; i++)
                {
                    Tween t = _tweens[i];
                    if (t.killed)
                    {
                        continue;
                    }
                    if (t.TargetGone)
                    {
                        t.killed = true;
                        continue;
                    }
                    try
                    {
                        t.Step(dt);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        t.killed = true;
                    }
                }
            }
            finally
            {
                _updating = false;
                _tweens.RemoveAll(t => t.killed);
                _tweens.AddRange(_added);
                _added.Clear();
            }
        }
    }
}
