// Stand-in for DOTween (DG.Tweening), not served by NuGet: the shortcuts the scripts call, moving
// their value linearly over the frames in scaled time, with delays and loops.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        readonly UnityEngine.Object _target;
        readonly float _duration;
        readonly Func<Action<float>> _begin;
        Action<float> _apply;
        float _delay, _elapsed;
        int _loops = 1, _done;
        LoopType _loopType;

        // begin captures the start value when the tween starts and gives the setter for a 0..1 step.
        internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            _target = target;
            _duration = duration;
            _begin = begin;
            DOTween._tweens.Add(this);
        }

        public Tween SetLoops(int loops, LoopType loopType)
        {
            _loops = loops;
            _loopType = loopType;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            _delay = delay;
            return this;
        }

        // False once the tween is over or its target is destroyed.
        internal bool Step(float dt)
        {
            if (!_target)
                return false;
            if (_delay > 0)
            {
                _delay -= dt;
                if (_delay > 0)
                    return true;
                dt = -_delay;
            }
            _apply ??= _begin();
            _elapsed += dt;
            while (_elapsed >= _duration)
            {
                _done++;
                if (_loops != -1 && _done >= _loops || _duration <= 0)
                {
                    _apply(_loopType == LoopType.Yoyo && _done % 2 == 0 ? 0 : 1);
                    return false;
                }
                _elapsed -= _duration;
            }
            float t = _elapsed / _duration;
            // Progress is applied linearly here; DOTween's default ease is OutQuad, so values
            // between the start and the end differ from the library's.
            _apply(_loopType == LoopType.Yoyo && _done % 2 == 1 ? 1 - t : t);
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> _tweens = new List<Tween>();
        internal static void Step(float dt) => _tweens.RemoveAll(t => !t.Step(dt));
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration) => new Tween(target, duration, () =>
        {
            float from = target.localPosition.x;
            return t => { Vector3 p = target.localPosition; p.x = Mathf.Lerp(from, endValue, t); target.localPosition = p; };
        });

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration) => new Tween(target, duration, () =>
        {
            float from = target.localPosition.y;
            return t => { Vector3 p = target.localPosition; p.y = Mathf.Lerp(from, endValue, t); target.localPosition = p; };
        });

        public static Tween DOScale(this Transform target, float endValue, float duration) => new Tween(target, duration, () =>
        {
            Vector3 from = target.localScale;
            return t => target.localScale = Vector3.Lerp(from, Vector3.one * endValue, t);
        });

        public static Tween DOScaleY(this Transform target, float endValue, float duration) => new Tween(target, duration, () =>
        {
            float from = target.localScale.y;
            return t => { Vector3 s = target.localScale; s.y = Mathf.Lerp(from, endValue, t); target.localScale = s; };
        });

        public static Tween DOColor(this Graphic target, Color endValue, float duration) => new Tween(target, duration, () =>
        {
            Color from = target.color;
            return t => target.color = Color.Lerp(from, endValue, t);
        });
    }
}
