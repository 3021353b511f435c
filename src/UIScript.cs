/*
 * Runs one level's lifecycle. BtnOk starts play, and Update mirrors player health into the slider
 * and counts gametime down. The round fails when health drops below 1 or time runs out, and
 * succeeds one second after no Enemy-tagged objects remain. The static flags isGameStart,
 * isGamePuased and isGameOver are shared with other scripts such as StagRun, and they gate every
 * dialog method, so only the first outcome takes effect. Ending or pausing sets Time.timeScale to
 * 0, hides the hideAll objects and disables player input, while the button handlers resume play or
 * load other scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class UIScript : MonoBehaviour {


	private int score;
	private int gameTime;
	public Text timeText;
	public Text ScoreText;
	public Text mainTimeText;
	public Text timeText2;
	public float gametime=20;
	public GameObject objective;
	public GameObject sliderobj,sliderobj1;
	public Slider slider,slider1;
	public bool chkslide;
	public GunHanddle deZoom; 
	public GameObject dia_pause, dia_success, dia_failed, loading,timebar;
	public GameObject btn_pause;
	public GameObject[] hideAll;
	public static bool isGameStart;
	public static bool isGameOver;
	public static bool isGamePuased;
	public static bool isBulletHit;

	public bool checktotalscore;
	public GameObject[] enemies;

	public Text uiScore, uiDistance;
	public GameObject death1,death2;

	public GameObject shootbutton,zoombutton;

	// Use this for initialization
	void Start ()
	{
		PlayerPrefs.SetInt ("RateUs",1);
		AdsTest._HideAdMobBanner (true);
		// Static fields keep their values across scene loads, so each level resets them here and
		// sets timeScale back to 1 in case a dialog froze it.
		isBulletHit = false;
		Time.timeScale = 1;
		sliderobj=GameObject.FindGameObjectWithTag("Slider");
		slider=GameObject.FindGameObjectWithTag("Slider").GetComponent<Slider>();
		isGamePuased = false;
		isGameOver = false;
		isGameStart = false;
		objective.SetActive (true);
		checktotalscore = false;
	}

	void Update()
	{
		slider.value=GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHeathScript>().health;
		if(slider.value<1)
		{
			Dia_Failed();
		}
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
		// Dia_Success is scheduled on every frame that finds no enemies; once it has set
		// isGameOver, the repeated calls do nothing.
		if (enemies.Length == 0)
		{
			Invoke("Dia_Success",1);
		

			if (GameObject.FindGameObjectWithTag("hostage") != null)
			{
		
			}
		}
			// These texts show gameTime from the previous frame, because it is refreshed only
			// below. The cast truncates toward zero, so gametime 19.7 shows 19 and -0.4 shows 0.
			mainTimeText.text=gameTime.ToString();
			timeText.text=gameTime.ToString();
			ScoreText.text=score.ToString();
			timeText2.text=gameTime.ToString();
		gameTime = (int)gametime;

		if (!isGamePuased && !isGameOver && isGameStart) {
			if (gametime >= 0) {
				gametime -= Time.deltaTime;
			} else
			{
				Dia_Failed ();
			}
		}
	}

	public void Dia_Success()
	{
		if(!(isGamePuased)&&!(isGameOver)&&(isGameStart))
		{
			// Unlock progress is stored as the scene index minus 2 and is only ever raised, so
			// finishing scene 5 records 3.
			if(PlayerPrefs.GetInt("unlockedLevels")<Application.loadedLevel-2)
			{
				PlayerPrefs.SetInt("unlockedLevels",Application.loadedLevel-2);
			}
			AdsTest._HideAdMobBanner (false);
			AdsTest._ShowAdmobIntertitial ();
			Time.timeScale=0;
			dia_success.SetActive(true);
			isGameOver=true;
			// The level's score comes from the ScoreManager and is added to the persistent
			// totalScore.
			score=GameObject.FindWithTag("GameManager").GetComponent<ScoreManager>().scorePlus;
			DeactiveActiveAll(false);
			PlayerPrefs.SetInt("totalScore",PlayerPrefs.GetInt("totalScore")+score);
			deZoom.Zoom(false);
		GameObject.FindGameObjectWithTag("Player").GetComponent<FPSInputController>().enabled=false;
			GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterMotor>().enabled=false;
			sliderobj.SetActive(false);
		}
	}

	public void Dia_Failed()
	{
		if(!(isGamePuased)&&!(isGameOver)&&(isGameStart))
		{
			Time.timeScale=0;
			AdsTest._HideAdMobBanner (false);
			AdsTest._ShowAdmobIntertitial ();
			isGameOver=true;
			dia_failed.SetActive(true);
			DeactiveActiveAll(false);
			GameObject.FindGameObjectWithTag("Player").GetComponent<FPSInputController>().enabled=false;
			GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterMotor>().enabled=false;
			deZoom.Zoom(false);
			sliderobj.SetActive(false);
			death1.SetActive(false);
			death2.SetActive(false);
		}
	}

	public void Dia_Paused()
	{
		if(!(isGamePuased)&&!(isGameOver)&&(isGameStart))
		{
			deZoom.Zoom(false);
			isGamePuased=true;
			Time.timeScale = 0;
			dia_pause.SetActive(true);
			GameObject.FindGameObjectWithTag("Player").GetComponent<FPSInputController>().enabled=false;
			DeactiveActiveAll(false);
		}
	}
	public void Btn_MainMenu()
	{
		loading.SetActive (true);
		Application.LoadLevel(1);

	}
	public void Btn_Paused()
	{
		// The ad is shown even when Dia_Paused's guard skipped the pause.
		Dia_Paused();
		AdsTest._HideAdMobBanner (false);
		AdsTest._ShowChartboostIntertitial ();
	}
	public void Btn_Restart()
	{
		Time.timeScale = 1;
		loading.SetActive (true);
		Application.LoadLevel(Application.loadedLevel);
	}

	public void Btn_Resume()
	{
		AdsTest._HideAdMobBanner (true);
		isGamePuased = false;
		Time.timeScale = 1;
		dia_pause.SetActive(false);
		DeactiveActiveAll(true);
		GameObject.FindGameObjectWithTag("Player").GetComponent<FPSInputController>().enabled=true;
	}

	public void Btn_Next()
	{
		loading.SetActive (true);
		Time.timeScale=1;
		Application.LoadLevel(Application.loadedLevel+1);
	}
	private void DeactiveActiveAll(bool a)
	{
		// Shows or hides every object in hideAll together.
		foreach(GameObject g in hideAll)
		{
			g.SetActive(a);
		}
	}

	public void BtnOk()
	{
		objective.SetActive (false);
		// Setting isGameStart lets the timer, the dialog methods and scripts such as StagRun begin
		// acting.
		isGameStart=true;
		DeactiveActiveAll(true);
		Time.timeScale = 1;
		shootbutton.SetActive (true);
		zoombutton.SetActive (true);
		GameObject.FindWithTag ("Stop").SetActive (false);
		GameObject.FindWithTag ("ActionCamera").SetActive (false);
	}

	public void BtnLevels()
	{
		loading.SetActive (true);
		Application.LoadLevel (2);
	}

}
