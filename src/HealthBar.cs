/*
 * Keeps a UI Slider over target. Its maxValue is the target's starting DamageManager hp, so the
 * bar begins full. Each frame the value follows that hp, and the bar sits at the target's screen
 * point raised by position world units. Once target is gone, the bar destroys itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
	public Transform target;

	public float position;

	private void Start()
	{
		if (this.target != null)
		{
			base.gameObject.GetComponent<Slider>().maxValue = this.target.GetComponent<DamageManager>().hp;
		}
	}

	private void Update()
	{
		if (this.target != null)
		{
			if (!UIScript.isGamePuased && !UIScript.isGameOver && UIScript.isGameStart)
			{
				base.transform.position = Camera.main.WorldToScreenPoint(new Vector3(this.target.transform.position.x, this.target.transform.position.y + this.position, this.target.transform.position.z));
			}
			base.gameObject.GetComponent<Slider>().value = this.target.GetComponent<DamageManager>().hp;
		}
		if (this.target == null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
