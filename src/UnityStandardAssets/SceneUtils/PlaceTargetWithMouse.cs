/*
 * On a left click, moves this object to the point where a ray from the main camera through the
 * mouse hits a collider, lifted surfaceOffset along the surface normal, then passes this transform
 * to setTargetOn through SetTarget.
 */
using UnityEngine;

namespace UnityStandardAssets.SceneUtils
{
	public class PlaceTargetWithMouse : MonoBehaviour
	{
		public GameObject setTargetOn;
		public float surfaceOffset = 1.5f;

		private void Update()
		{
			if (!Input.GetMouseButtonDown(0))
			{
				return;
			}
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit raycastHit;
			if (!Physics.Raycast(ray, out raycastHit))
			{
				return;
			}
			base.transform.position = raycastHit.point + raycastHit.normal * this.surfaceOffset;
			if (this.setTargetOn != null)
			{
				this.setTargetOn.SendMessage("SetTarget", base.transform);
			}
		}
	}
}
