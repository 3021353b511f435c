/*
 * Spins this object about its local y axis at 1000 degrees per second.
 */
using UnityEngine;

public class RotateFan : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		base.transform.Rotate(0f, 1000f * Time.deltaTime, 0f);
	}
}
