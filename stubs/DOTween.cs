// Stand-in for the DOTween tweening library, which can't be had here: only what the game calls. A tween
// really turns its transform frame by frame over game time (evenly, with no easing), driven by a hidden
// behaviour as DOTween's tweens are, and then calls its OnComplete callback.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal Transform Target;
        internal Quaternion From, To;
        internal float Duration, Elapsed;
        internal TweenCallback Complete;

        public Tween OnComplete(TweenCallback action)
        {
            Complete = action;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            var tween = new Tween { Target = target, From = target.rotation, To = endValue, Duration = duration };
            TweenRunner.Add(tween);
            return tween;
        }
    }

    // The hidden behaviour that moves every tween on each frame.
    class TweenRunner : MonoBehaviour
    {
        static TweenRunner _instance;
        readonly List<Tween> _tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (!_instance)
                _instance = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            _instance._tweens.Add(tween);
        }

        void Update()
        {
            foreach (var tween in _tweens.ToArray())
            {
                tween.Elapsed += Time.deltaTime;
                float done = tween.Duration > 0 ? Math.Min(1, tween.Elapsed / tween.Duration) : 1;
                if (tween.Target)
                    tween.Target.rotation = Quaternion.Lerp(tween.From, tween.To, done);
                if (done < 1)
                    continue;
                _tweens.Remove(tween);
                if (tween.Complete != null)
                    tween.Complete();
            }
        }
    }
}
