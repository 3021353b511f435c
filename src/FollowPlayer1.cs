/*
 * Moves a CharacterController enemy straight at target when target lies between minRange and
 * maxRange, or check is set. Within minRange it fires through EnemyShooting1 every frame, sets the
 * Animator's fire bool and asks for 15 damage, which PlayerHeathScript applies at most once a
 * second. Beyond maxRange it re-enables AIChecking and clears fire.
 */
using UnityEngine;

public class FollowPlayer1 : MonoBehaviour
{
	public Transform target;

	public int minRange;

	public int maxRange;

	private Transform myself;

	private CharacterController cc;

	public float speed;

	public bool check;

	public SphereCollider spc;

	private Animator Shoot;

	private void Start()
	{
		Debug.Log(Vector3.Distance(base.transform.position, this.target.position));
		this.myself = base.transform;
		this.cc = base.gameObject.GetComponent<CharacterController>();
		this.Shoot = base.gameObject.GetComponent<Animator>();
	}

	private void Update()
	{
		// Ranges are ints here, compared with the float distance.
		if ((Vector3.Distance(base.transform.position, this.target.position) < this.maxRange && Vector3.Distance(base.transform.position, this.target.position) > this.minRange) || this.check)
		{
			if (!UIScript.isGamePuased && !UIScript.isGameOver && UIScript.isGameStart)
			{
				base.transform.LookAt(this.target);
				this.spc.enabled = false;
				Vector3 direction = this.target.transform.position - this.myself.position;
				// Normalizing and then scaling gives a step of speed units per second at any
				// distance; with speed 5 at 60 fps, that is about 0.083 units per frame.
				direction = direction.normalized * this.speed;
				this.cc.Move(direction * Time.deltaTime);
			}
			// Runs even while paused, and expects an AIChecking on this object.
			base.gameObject.GetComponent<AIChecking>().enabled = false;
		}
		if (Vector3.Distance(base.transform.position, this.target.position) <= this.minRange && !UIScript.isGamePuased && !UIScript.isGameOver && UIScript.isGameStart)
		{
			base.gameObject.GetComponent<EnemyShooting1>().Shooting();
			this.Shoot.SetBool("fire", true);
			GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHeathScript>().PlayerHealth(15);
			base.transform.LookAt(this.target);
			this.check = false;
		}
		if (Vector3.Distance(base.transform.position, this.target.position) > this.maxRange)
		{
			base.gameObject.GetComponent<AIChecking>().enabled = true;
			this.Shoot.SetBool("fire", false);
		}
	}
}
