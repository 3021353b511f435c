/*
 * Shows lifebar1 only while this object's position lies inside the main camera's view, and hides
 * it otherwise; the check runs every frame.
 */
using UnityEngine;

public class CheckingRendering : MonoBehaviour
{
	public GameObject lifebar1;

	private Renderer isVisibleObjet;

	private void Start()
	{
		this.isVisibleObjet = base.gameObject.GetComponent<Renderer>();
	}

	private void Update()
	{
		Vector3 viewportPoint = Camera.main.WorldToViewportPoint(base.gameObject.transform.position);
		// Viewport x and y run from 0 to 1 across the screen, and z above zero means in front of
		// the camera, so a point behind the camera fails even if x and y fit.
		if (viewportPoint.z > 0f && viewportPoint.x > 0f && viewportPoint.x < 1f && viewportPoint.y > 0f && viewportPoint.y < 1f)
		{
			if (this.lifebar1 != null)
			{
				this.lifebar1.SetActive(true);
			}
		}
		else if (this.lifebar1 != null)
		{
			this.lifebar1.SetActive(false);
		}
	}
}
