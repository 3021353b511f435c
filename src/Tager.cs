using UnityEngine;

/// <summary>
/// Empty behaviour, with nothing in Start or Update.
/// </summary>
public class Tager : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
