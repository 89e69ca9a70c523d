// Stands in for the uTools tween library's uTweenAlpha: tweens the alpha of the object's Graphic colour.
using UnityEngine;
using UnityEngine.UI;

namespace uTools
{
    public class uTweenAlpha : uTweener
    {
        public float from = 1f;
        public float to = 0f;

        protected override void OnUpdate(float factor, bool isFinished)
        {
            Graphic graphic = GetComponent<Graphic>();
            if (null == graphic) return;
            Color color = graphic.color;
            color.a = from + factor * (to - from);
            graphic.color = color;
        }
    }
}
