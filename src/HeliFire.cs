/*
 * Aims this object at target every frame and fires when Time.time passes nextfire. Each shot
 * spawns helibullet at gun, pushes it forward, destroys it after 0.4 s, shows flash, asks the
 * Player for 10 damage and plays the tank fire sound.
 */
using System;
using UnityEngine;

public class HeliFire : MonoBehaviour
{
	public Rigidbody helibullet;

	public Transform gun;

	public float firerate;

	private float nextfire;

	private Rigidbody clone;

	public GameObject flash;

	public Transform target;

	private AudioClip clip;

	public AudioSource audioSource;

	private void Start()
	{
		this.audioSource = base.gameObject.AddComponent<AudioSource>();
		this.clip = (Resources.Load("tank fire") as AudioClip);
	}

	private void Update()
	{
		base.gameObject.transform.LookAt(this.target);
		if (Time.time > this.nextfire)
		{
			this.clone = (UnityEngine.Object.Instantiate(this.helibullet, this.gun.transform.position, this.gun.transform.rotation) as Rigidbody);
			this.clone.AddForce(base.transform.forward * 25000f);
			UnityEngine.Object.Destroy(this.clone.gameObject, 0.4f);
			// With firerate 0.5, shots are at least 0.5 s apart, and flash stays on only for the
			// firing frame because the next frame takes the else branch.
			this.nextfire = Time.time + this.firerate;
			this.flash.SetActive(true);
			GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHeathScript>().PlayerHealth(10);
			if (!this.audioSource.isPlaying)
			{
				this.audioSource.PlayOneShot(this.clip);
			}
		}
		else
		{
			this.flash.SetActive(false);
		}
	}
}
