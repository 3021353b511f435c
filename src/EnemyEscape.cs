/*
 * Reports a failed level to the Canvas's UIScript each time this object's CharacterController runs
 * into an object tagged enemyescape.
 */
using UnityEngine;

public class EnemyEscape : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (hit.gameObject.tag == "enemyescape")
		{
			GameObject.FindGameObjectWithTag("Canvas").GetComponent<UIScript>().Dia_Failed();
		}
	}
}
