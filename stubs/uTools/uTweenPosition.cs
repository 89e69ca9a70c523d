// Stands in for the uTools tween library's uTweenPosition: tweens the transform's local position.
using UnityEngine;

namespace uTools
{
    public class uTweenPosition : uTweener
    {
        public Vector3 from = Vector3.zero;
        public Vector3 to = Vector3.zero;

        protected override void OnUpdate(float factor, bool isFinished)
        {
            transform.localPosition = from + factor * (to - from);
        }

        public static uTweenPosition Begin(GameObject go, Vector3 from, Vector3 to, float duration = 1f, float delay = 0f)
        {
            uTweenPosition comp = uTweener.Begin<uTweenPosition>(go, duration);
            comp.from = from;
            comp.to = to;
            comp.delay = delay;
            comp.Sample(0f, false);
            if (duration <= 0f)
            {
                comp.Sample(1f, true);
                comp.enabled = false;
            }
            return comp;
        }
    }
}
