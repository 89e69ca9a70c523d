// Stands in for the uTools tween library's uTweener: the base tween, driven by Update over duration after delay.
using UnityEngine;

namespace uTools
{
    public abstract class uTweener : MonoBehaviour
    {
        public float delay = 0f;
        public float duration = 1f;

        float m_time;

        /// <summary>Adds (or reuses) the tween on the object and starts it from the beginning.</summary>
        public static T Begin<T>(GameObject go, float duration) where T : uTweener
        {
            T comp = go.GetComponent<T>();
            if (null == comp) comp = go.AddComponent<T>();
            comp.duration = duration;
            comp.ResetPosition();
            return comp;
        }

        /// <summary>Starts again from the beginning (factor 0), enabled.</summary>
        public virtual void ResetPosition()
        {
            m_time = 0f;
            enabled = true;
            Sample(0f, false);
        }

        public void Sample(float factor, bool isFinished)
        {
            OnUpdate(Mathf.Clamp01(factor), isFinished);
        }

        protected abstract void OnUpdate(float factor, bool isFinished);

        /// <summary>Runs the tween; once it reaches its end it samples 1 and disables itself.</summary>
        protected void Update()
        {
            m_time += Time.deltaTime;
            if (m_time < delay) return;
            float factor = duration > 0f ? (m_time - delay) / duration : 1f;
            bool finished = factor >= 1f;
            Sample(factor, finished);
            if (finished) enabled = false;
        }
    }
}
