using UnityEngine;

public class ScoreManager : MonoBehaviour
{
	// The level's score, added to the saved total on success.
	public int scorePlus;
}
