/*
 * On Return, saves a screenshot at six times screen resolution, numbered by a counter kept in
 * PlayerPrefs under Screen.
 */
using UnityEngine;

public class ScreenCap : MonoBehaviour
{
	private int m;

	private void Start()
	{
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Return))
		{
			Application.CaptureScreenshot("transport" + PlayerPrefs.GetInt("Screen") + ".png", 6);
			PlayerPrefs.SetInt("Screen", PlayerPrefs.GetInt("Screen") + 1);
		}
	}
}
