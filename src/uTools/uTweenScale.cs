/*
 * Tween that scales a RectTransform between from and to.
 */
using UnityEngine;

namespace uTools {
	/// <summary>
	/// Tween the object's local scale.
	/// </summary>

	[AddComponentMenu("uTools/Tween/Tween Scale(uTools)")]
	public class uTweenScale : uTweener
	{
		RectTransform mRectTransform;
		public RectTransform cachedRectTransform { get { if (mRectTransform == null) mRectTransform = GetComponent<RectTransform>(); return mRectTransform; } }


		public Vector3 from = Vector3.zero;
		public Vector3 to = Vector3.one;

		public Vector3 value { get { return cachedRectTransform.localScale; } set { cachedRectTransform.localScale = value; } }

		/// <summary>
		/// Linear mix; for example, going from zero to one at factor 0.5 gives a scale of 0.5 on
		/// each axis.
		/// </summary>
		protected override void OnUpdate (float factor, bool isFinished) { value = from + factor * (to - from); }

		/// <summary>
		/// Start the tweening operation.
		/// </summary>

		static public uTweenScale Begin (GameObject go, Vector3 from, Vector3 to, float duration = 1f, float delay = 0f)
		{
			uTweenScale comp = uTweener.Begin<uTweenScale>(go, duration);
			comp.from = from;
			comp.to = to;
			comp.duration = duration;
			comp.delay = delay;
			// A zero or negative duration applies the end scale at once and disables the tween
			// instead of animating it.
			if (duration <= 0f)
			{
				comp.Sample(1f, true);
				comp.enabled = false;
			}
			return comp;
		}
		
		public override void ResetPosition ()
		{
			base.ResetPosition();
			// Applied after the base reset so the object starts at from.
			this.transform.localScale = from;
		}
	}
}
