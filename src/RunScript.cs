/*
 * Asks this object's Animation to play run every frame.
 */
using UnityEngine;

public class RunScript : MonoBehaviour
{
	private Animation anim;

	private void Start()
	{
		this.anim = base.gameObject.GetComponent<Animation>();
	}

	private void Update()
	{
		this.anim.Play("run");
	}
}
