using UnityEngine;

public class EnemyShooting1 : MonoBehaviour
{
	public GameObject flash;

	public bool firing;

	private AudioClip clip;

	public AudioSource audioSource;

	private void Start()
	{
		this.audioSource = base.gameObject.AddComponent<AudioSource>();
		this.clip = (Resources.Load("firesound") as AudioClip);
	}

	private void Update()
	{
	}

	public void Shooting()
	{
		this.firing = true;
		base.Invoke("Notfiring", 0.1f);
		// Skips the sound while one is still playing, so rapid calls do not stack clips.
		if (!this.audioSource.isPlaying)
		{
			this.audioSource.PlayOneShot(this.clip);
		}
	}

	public void Notfiring()
	{
		// Clears rather than toggles: 0.1 s after Shooting, firing ends and the flash is hidden, however many
		// shots are still pending.
		this.firing = false;
		if (this.firing)
		{
			this.flash.SetActive(true);
		}
		else
		{
			this.flash.SetActive(false);
		}
	}
}
