/*
 * TankBlast and TankBlast1 each show fire and disable the HeliFire on the object tagged helifire
 * or helifire1. Each then adds a Rigidbody pushed downward so this object drops, and plays the
 * blast sound unless it is already playing.
 */
using UnityEngine;

public class Tankblast : MonoBehaviour
{
	public GameObject fire;

	private AudioClip clip;

	public AudioSource audioSource;

	private void Start()
	{
		this.audioSource = base.gameObject.AddComponent<AudioSource>();
		this.clip = (Resources.Load("blast sound") as AudioClip);
	}

	private void Update()
	{
	}

	public void TankBlast()
	{
		this.fire.SetActive(true);
		// FindGameObjectWithTag returns a single match, so only one tagged object's HeliFire is
		// disabled.
		if (GameObject.FindGameObjectWithTag("helifire") != null)
		{
			GameObject.FindGameObjectWithTag("helifire").GetComponent<HeliFire>().enabled = false;
		}
		base.gameObject.AddComponent<Rigidbody>().AddForce(0f, -3000f, 0f);
		if (!this.audioSource.isPlaying)
		{
			this.audioSource.PlayOneShot(this.clip);
		}
	}

	public void TankBlast1()
	{
		this.fire.SetActive(true);
		if (GameObject.FindGameObjectWithTag("helifire1") != null)
		{
			GameObject.FindGameObjectWithTag("helifire1").GetComponent<HeliFire>().enabled = false;
		}
		base.gameObject.AddComponent<Rigidbody>().AddForce(0f, -3000f, 0f);
		if (!this.audioSource.isPlaying)
		{
			this.audioSource.PlayOneShot(this.clip);
		}
	}
}
