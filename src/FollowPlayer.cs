/*
 * Drives a predator through its NavMeshAgent during a running, unpaused game. When target lies
 * between minRange and maxRange, or check is set, it stops and roars, then one second later
 * RunToPlayer sets check1 and chases at speed 10; after that, Update only refreshes the
 * destination. Within minRange it plays jumpAttack with a sound, briefly shows death and death2,
 * halts, and half a second later sends 100 damage through the Player's PlayerHeathScript. check2
 * blocks a repeat attack until DeEffect clears it, and check3 stops the run clip once an attack
 * has begun.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
	public Transform target;

	public float minRange;

	public float maxRange;

	private Transform myself;

	private CharacterController cc;

	public float speed;

	private Animation anim;

	public bool check;

	public SphereCollider spc;

	private Animator Shoot;

	public float gravity = 20f;

	public GameObject death;

	public GameObject death2;

	[HideInInspector]
	public bool check1;

	[HideInInspector]
	public bool check2;

	[HideInInspector]
	public bool check3;

	[HideInInspector]
	public bool check4;

	private AudioClip clip;

	public AudioSource audioSource;

	public bool notIdle;

	public bool hitlion;

	private NavMeshAgent agent;

	private void Start()
	{
		this.hitlion = false;
		this.agent = base.gameObject.GetComponent<NavMeshAgent>();
		this.check1 = false;
		this.audioSource = base.gameObject.AddComponent<AudioSource>();
		this.clip = (Resources.Load("deathsound") as AudioClip);
		Debug.Log(Vector3.Distance(base.transform.position, this.target.position));
		this.myself = base.transform;
		this.cc = base.gameObject.GetComponent<CharacterController>();
		if (base.gameObject.transform.GetComponentInChildren<Animation>() != null)
		{
			this.anim = base.gameObject.transform.GetComponentInChildren<Animation>();
		}
	}

	private void Update()
	{
		// A set check forces the chase branch at any distance, even past maxRange.
		if ((Vector3.Distance(base.transform.position, this.target.position) < this.maxRange && Vector3.Distance(base.transform.position, this.target.position) > this.minRange) || this.check)
		{
			if (!UIScript.isGamePuased && !UIScript.isGameOver && UIScript.isGameStart)
			{
				if (base.gameObject.GetComponent<AIChecking>() != null)
				{
					base.gameObject.GetComponent<AIChecking>().enabled = false;
				}
				// Until RunToPlayer sets check1, every frame in range replays roar and queues one
				// more RunToPlayer a second later. A set notIdle skips the roar and chases at
				// once.
				if (!this.check1 && !this.notIdle)
				{
					this.agent.speed = 0f;
					this.anim.Play("roar");
					base.Invoke("RunToPlayer", 1f);
				}
				else
				{
					this.agent.destination = this.target.position;
				}
				this.spc.enabled = false;
			}
		}
		if (Vector3.Distance(base.transform.position, this.target.position) <= this.minRange && !UIScript.isGamePuased && !UIScript.isGameOver && UIScript.isGameStart)
		{
			this.check3 = true;
			if (base.gameObject.transform.GetComponentInChildren<Animation>() != null && !this.check2)
			{
				this.anim.Play("jumpAttack");
				if (!this.audioSource.isPlaying)
				{
					this.audioSource.PlayOneShot(this.clip);
				}
				this.check2 = true;
				this.death.SetActive(true);
				this.death2.SetActive(true);
				// DeEffect at 0.49 s clears check2 just before TheEnd at 0.5 s. So while target
				// stays within minRange a new attack can start, but PlayerHeathScript ignores
				// damage for one second after a hit.
				base.Invoke("TheEnd", 0.5f);
				base.Invoke("DeEffect", 0.49f);
				this.agent.speed = 0f;
			}
		}
	}

	public void TheEnd()
	{
		GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHeathScript>().PlayerHealth(100);
	}

	public void DeEffect()
	{
		this.death.SetActive(false);
		this.death2.SetActive(false);
		this.check2 = false;
	}

	public void RunToPlayer()
	{
		this.check1 = true;
		if (base.gameObject.transform.GetComponentInChildren<Animation>() != null && !this.check3)
		{
			this.anim.Play("run");
		}
		if (base.gameObject != null)
		{
			this.agent.destination = this.target.position;
			this.agent.speed = 10f;
		}
	}
}
