/*
 * Plays a death animation once a scheduled Death call fires, then one second later reports failure
 * to the Canvas's UIScript and destroys this object.
 */
using System;
using UnityEngine;

public class DeathScript : MonoBehaviour
{
	private Animation anim;

	private void Start()
	{
		this.anim = base.gameObject.GetComponent<Animation>();
	}

	private void Update()
	{
		// Runs every frame, so each frame queues another Death call 30 s later.
		base.Invoke("Death", 30f);
	}

	private void Death()
	{
		this.anim.Play("death backward");
		base.Invoke("Failed", 1f);
	}

	private void Failed()
	{
		GameObject.FindGameObjectWithTag("Canvas").GetComponent<UIScript>().Dia_Failed();
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
