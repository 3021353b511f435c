using UnityEngine;

public class GunHanddle : MonoBehaviour
{
	public void Zoom(bool zoom)
	{
		// Zooming in narrows the main camera's field of view; zooming out restores the default 60.
		Camera.main.fieldOfView = zoom ? 20f : 60f;
	}
}
