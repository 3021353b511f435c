/*
 * Moves this object 24 units along x and 10 along z on every 301st frame, because the countdown
 * drops by one per frame, not per second.
 */
using UnityEngine;

public class Targethange : MonoBehaviour
{
	private float timethink = 300f;

	private void Start()
	{
	}

	private void Update()
	{
		if (this.timethink <= 0f)
		{
			base.transform.position = new Vector3(base.transform.position.x + 24f, base.transform.position.y, base.transform.position.z + 10f);
			this.timethink = 300f;
		}
		else
		{
			this.timethink -= 1f;
		}
	}
}
