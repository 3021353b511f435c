/*
 * Chases target with the NavMeshAgent at speed, calling RunToPlayer every frame while target lies
 * between minRange and maxRange, or check is set, in a running, unpaused game. Within minRange it
 * plays jumpAttack here and death on the target's own Animation, then halts the agent. After 0.1 s
 * DeEffect clears check2 and sets the target's StagRun.chk, and after 1 s TheEnd sends 100 damage
 * to the Player.
 */
using UnityEngine;

public class FollowPlayer2 : MonoBehaviour
{
	public static bool isBullitHit;

	public Transform target;

	public float minRange;

	public float maxRange;

	private Transform myself;

	private CharacterController cc;

	public float speed;

	private Animation anim;

	public bool check;

	private Animator Shoot;

	public float gravity = 20f;

	private bool check1;

	private bool check2;

	private bool check3;

	private NavMeshAgent agent;

	private void Start()
	{
		// isBullitHit is static, so Start on each instance resets the one shared flag.
		isBullitHit = false;
		this.agent = base.gameObject.GetComponent<NavMeshAgent>();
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
		if ((Vector3.Distance(base.transform.position, this.target.position) < this.maxRange && Vector3.Distance(base.transform.position, this.target.position) > this.minRange) || this.check)
		{
			if (!UIScript.isGamePuased && !UIScript.isGameOver && UIScript.isGameStart)
			{
				if (base.gameObject.GetComponent<AIChecking>() != null)
				{
					base.gameObject.GetComponent<AIChecking>().enabled = false;
				}
				this.RunToPlayer();
			}
		}
		if (Vector3.Distance(base.transform.position, this.target.position) <= this.minRange && !UIScript.isGamePuased && !UIScript.isGameOver && UIScript.isGameStart)
		{
			this.check3 = true;
			if (base.gameObject.transform.GetComponentInChildren<Animation>() != null && !this.check2)
			{
				this.anim.Play("jumpAttack");
				this.target.GetComponent<Animation>().Play("death");
				this.check2 = true;
				base.Invoke("TheEnd", 1f);
				// DeEffect at 0.1 s reopens the attack, so while target stays within minRange the
				// attack and its TheEnd call can repeat; PlayerHeathScript drops any damage within
				// a second of the last hit.
				base.Invoke("DeEffect", 0.1f);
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
		this.check2 = false;
		this.target.GetComponent<StagRun>().chk = true;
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
			this.agent.speed = this.speed;
		}
	}
}
