/*
 * Makes a UI element follow pointer drags by tweening its local position by each drag delta.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace uTools {
	[AddComponentMenu("uTools/Internal/Drag Object(uTools)")]
	public class uDragObject : MonoBehaviour, IDragHandler {

		public RectTransform target;

		RectTransform cacheTarget
		{
			get
			{
				if (target == null)
				{
					// Falls back to this object's own RectTransform when no target was assigned,
					// and keeps it for later calls.
					target = GetComponent<RectTransform>();
				}

				return target;
			}
		}

		public void OnDrag (PointerEventData eventData)
		{
			Vector3 s_fromPos = cacheTarget.localPosition;
			Vector3 s_endPos = s_fromPos + new Vector3(eventData.delta.x, eventData.delta.y, 0);

			// Each drag event starts a 0.02 s tween from the current position to the shifted one,
			// so the element slides there rather than jumping.
			uTweenPosition.Begin (cacheTarget.gameObject, s_fromPos, s_endPos, 0.02f, 0f);
		}

		void Start () {
		
		}
		
		void Update () {
		
		}
	}
}
