using UnityEngine;

public class DamageManager : MonoBehaviour
{
	// The enemy's hit points, shown by its HealthBar.
	public int hp = 100;
}
