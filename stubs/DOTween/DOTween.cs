// Stand-in for DOTween (DG.Tweening): transform tweens advanced on the engine's frame loop.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        private readonly Transform _target;
        private readonly float _from, _to, _duration;
        private float _elapsed;
        private TweenCallback _onComplete;

        internal Tweener(Transform target, float to, float duration)
        {
            _target = target;
            // The start z is read when the tween is created, unlike DOTween, which reads it when
            // the tween starts playing.
            _from = target.localPosition.z;
            _to = to;
            _duration = duration;
            TweenRunner.Add(this);
        }

        public Tweener OnComplete(TweenCallback action)
        {
            _onComplete = action;
            return this;
        }

        // Returns false once the tween is over.
        internal bool Step(float dt)
        {
            if (_target == null)
            {
                return false;
            }
            _elapsed += dt;
            float t = _duration <= 0f ? 1f : Mathf.Clamp01(_elapsed / _duration);
            // DOTween's default ease is OutQuad.
            float e = 1f - (1f - t) * (1f - t);
            var p = _target.localPosition;
            p.z = _from + (_to - _from) * e;
            _target.localPosition = p;
            if (t < 1f)
            {
                return true;
            }
            _onComplete?.Invoke();
            return false;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, endValue, duration);
        }
    }

    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner _instance;
        private readonly List<Tweener> _tweens = new List<Tweener>();

        internal static void Add(Tweener tween)
        {
            if (_instance == null)
            {
                var go = new GameObject { name = "[DOTween]" };
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<TweenRunner>();
            }
            _instance._tweens.Add(tween);
        }

        private void Update()
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (!tween.Step(Time.deltaTime))
                {
                    _tweens.Remove(tween);
                }
            }
        }
    }
}
