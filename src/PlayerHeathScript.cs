/*
 * Holds player health. PlayerHealth subtracts damage, then ignores further calls for one second
 * until the EnemyFiring coroutine clears isFiring.
 */
using System.Collections;
using UnityEngine;

public class PlayerHeathScript : MonoBehaviour
{
	private bool isFiring;

	public int health = 100;

	private void Start()
	{
	}

	private void Update()
	{
		// Health can go below zero; 10 minus 15 gives -5.
		if (this.health <= 0)
		{
			Debug.Log("GameOver");
		}
	}

	public void PlayerHealth(int damage)
	{
		if (!this.isFiring)
		{
			this.health -= damage;
			Debug.Log("health - " + this.health);
			this.isFiring = true;
			base.StartCoroutine(this.EnemyFiring(1f));
		}
	}

	private IEnumerator EnemyFiring(float t)
	{
		if (this.isFiring)
		{
			yield return new WaitForSeconds(t);
			this.isFiring = false;
		}
	}
}
