/*
 * Decides how a level ends: through a countdown, a collision budget, or failure and success calls
 * from other scripts. Each failure path slides the LevelFailed panel in, hides the controls,
 * disables the scene's RadarSystem, sets timeScale and volume to 0, shows the level-end ad, clears
 * the input flags and sets gameState to Other. Setting Other stops the countdown and
 * PlaneController's input. LevelSuccess, called by AirFieldTarget, follows a similar path with the
 * LevelSuccess panel and also advances the saved level.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// These are compared with Application.loadedLevel. The airport scene has no TouchWheel and
	/// disables the Airplane radar, while the factory scene disables the Truck radar.
	/// </summary>
	private const int airportSceneIndex = 5;
	private const int factorySceneIndex = 3;
	private const int levelEndAdScene = 3;
	
	public GameObject HandlerObj;
	public GameObject ControllerObj;
	private GameObject mainCameraObj;
	private RingSign targetRingSign;
	private UISlider timeSlider;
	
	public bool timeLimition;
	private GameObject trafficSpawner;
	private bool passangerOnBusStartFlag = false;
	
	private bool animalFlag = false;
	/// <summary>
	/// Hits left before failing; each OnCollisionReceive subtracts one, and reaching zero or below
	/// fails the level.
	/// </summary>
	public int collisionEnterNum;
	public UILabel timeLabel;
	/// <summary>
	/// Seconds left; a value of 0 set in the scene marks a tutorial level with no timer and no
	/// timeout.
	/// </summary>
	public float levelLimitNum;
	private bool levelFailedFlag = false;
	private bool healthState = true;
	// Use this for initialization
	void Start () {
		if(levelLimitNum == 0)
		{
			BusSimulator.GlobalScript.tutorialFlag = true;
			timeLabel.enabled = false;
		}
		else
		{
			BusSimulator.GlobalScript.tutorialFlag = false;
			timeLabel.text = "--:--:--";
		}
		mainCameraObj = Camera.main.gameObject;
		BusSimulator.GlobalScript.forwardButtonPressFlag = false;
		BusSimulator.GlobalScript.brakeButtonPressFlag = false;
		BusSimulator.GlobalScript.gameState = BusSimulator.GlobalScript.GameState.InGame;
	}
	
	public void OnCollisionReceive()
	{
		collisionEnterNum -- ;
		if(collisionEnterNum <= 0)
		{
			// A SpringPanel target of zero slides the panel to its local origin.
			GameObject.Find("UI Root/Camera/LevelFailed").GetComponent<SpringPanel>().target = new Vector3(0,0,0);
			GameObject.Find("UI Root/Camera/LevelFailed").GetComponent<SpringPanel>().enabled =true;
			GameObject.Find("UI Root/Camera/Panel").SetActive(false);
			if(Application.loadedLevel != airportSceneIndex)
				GameObject.Find("TouchWheel").SetActive(false);
			healthState = false;
			// A timeScale of 0 halts physics and scaled time until something restores it.
			Time.timeScale = 0;
			AudioListener.volume = 0;
			if(Application.loadedLevel == airportSceneIndex)
			{
				GameObject.Find("Airplane").GetComponent<RadarSystem>().enabled = false;
			}
			if(Application.loadedLevel == factorySceneIndex)
			{
				GameObject.Find("Truck").GetComponent<RadarSystem>().enabled = false;
			}	
			ConsoliAds.Instance.ShowAd(levelEndAdScene);
			BusSimulator.GlobalScript.forwardButtonPressFlag = false;
			BusSimulator.GlobalScript.brakeButtonPressFlag = false;
			BusSimulator.GlobalScript.gameState = BusSimulator.GlobalScript.GameState.Other;
		}
	}
	
	public void FailedBehaviour()
	{
		GameObject.Find("UI Root/Camera/LevelFailed").GetComponent<SpringPanel>().target = new Vector3(0,0,0);
		GameObject.Find("UI Root/Camera/LevelFailed").GetComponent<SpringPanel>().enabled =true;
		GameObject.Find("UI Root/Camera/Panel").SetActive(false);
		if(Application.loadedLevel != airportSceneIndex)
			GameObject.Find("TouchWheel").SetActive(false);
		if(Application.loadedLevel == airportSceneIndex)
		{
			// Only this failure path tolerates the Airplane object being absent.
			if(GameObject.Find("Airplane") != null)
				GameObject.Find("Airplane").GetComponent<RadarSystem>().enabled = false;
		}
		if(Application.loadedLevel == factorySceneIndex)
		{
			GameObject.Find("Truck").GetComponent<RadarSystem>().enabled = false;
		}	
		healthState = false;
		Time.timeScale = 0;
		AudioListener.volume = 0;
		ConsoliAds.Instance.ShowAd(levelEndAdScene);
		BusSimulator.GlobalScript.forwardButtonPressFlag = false;
		BusSimulator.GlobalScript.brakeButtonPressFlag = false;
		BusSimulator.GlobalScript.gameState = BusSimulator.GlobalScript.GameState.Other;
	}
	
	public void LevelSuccess()
	{
		
		AudioListener.volume= 0;
		Time.timeScale = 0;
		// Only a call made while InGame advances the level. For example, currentLevel 2 with a
		// saved max of 2 becomes 3, and 3 is saved. Setting Other afterwards makes any repeat call
		// just show the panel again.
		if(BusSimulator.GlobalScript.gameState ==BusSimulator.GlobalScript.GameState.InGame)
		{
			BusSimulator.GlobalScript.currentLevel++;
			if(BusSimulator.GlobalScript.GetMaxLevelNo()<BusSimulator.GlobalScript.currentLevel)
			{
				BusSimulator.GlobalScript.SetMaxLevelNo(BusSimulator.GlobalScript.currentLevel);
			}
			if(Application.loadedLevel != airportSceneIndex)
				GameObject.Find("TouchWheel").SetActive(false);
			BusSimulator.GlobalScript.gameState = BusSimulator.GlobalScript.GameState.Other;
		}
		// Found by name alone, unlike the failure panel's full path.
		GameObject.Find("LevelSuccess").GetComponent<SpringPanel>().target = new Vector3(0,0,0);
		GameObject.Find("LevelSuccess").GetComponent<SpringPanel>().enabled =true;
		HandlerObj.SetActive(false);
		ControllerObj.SetActive(false);
		if(Application.loadedLevel == airportSceneIndex)
			{
				GameObject.Find("Airplane").GetComponent<RadarSystem>().enabled = false;
			}
		if(Application.loadedLevel == factorySceneIndex)
		{
			GameObject.Find("Truck").GetComponent<RadarSystem>().enabled = false;
		}	
		BusSimulator.GlobalScript.gameState = BusSimulator.GlobalScript.GameState.Other;
		ConsoliAds.Instance.ShowAd(levelEndAdScene);
	}
	
	// Update is called once per frame
	void Update () {
		if(BusSimulator.GlobalScript.gameState == BusSimulator.GlobalScript.GameState.InGame)
		{
			if(levelLimitNum > 0)
			{
				// Ticks down with scaled time; once it reaches 0 or below, the else branch runs on
				// a later frame.
				levelLimitNum -= Time.deltaTime;
				timeLabel.text = GetTimeString(levelLimitNum);
			}
			else if(BusSimulator.GlobalScript.tutorialFlag == false && !levelFailedFlag)
			{
				GameObject.Find("UI Root/Camera/LevelFailed/Texture/ReferenceLabel").GetComponent<UILabel>().text ="Time Out!";
				GameObject.Find("UI Root/Camera/LevelFailed").GetComponent<SpringPanel>().target = new Vector3(0,0,0);
				GameObject.Find("UI Root/Camera/LevelFailed").GetComponent<SpringPanel>().enabled =true;
				GameObject.Find("UI Root/Camera/Panel").SetActive(false);
				if(Application.loadedLevel != airportSceneIndex)
					GameObject.Find("TouchWheel").SetActive(false);
				healthState = false;
				Time.timeScale = 0;
				AudioListener.volume = 0;
				levelFailedFlag = true;
				if(Application.loadedLevel == airportSceneIndex)
				{
					GameObject.Find("Airplane").GetComponent<RadarSystem>().enabled = false;
				}
				if(Application.loadedLevel == factorySceneIndex)
				{
					GameObject.Find("Truck").GetComponent<RadarSystem>().enabled = false;
				}	
				ConsoliAds.Instance.ShowAd(levelEndAdScene);
				BusSimulator.GlobalScript.forwardButtonPressFlag = false;
				BusSimulator.GlobalScript.brakeButtonPressFlag = false;
				BusSimulator.GlobalScript.gameState = BusSimulator.GlobalScript.GameState.Other;
			}
		}
	}
	
	/// <summary>
	/// Formats seconds as minutes:seconds:hundredths, each at least two digits. For example, 75.456
	/// gives 1 minute, 15 seconds and 45 hundredths, so "01:15:45". Negative input shows
	/// "00:00:00".
	/// </summary>
	private string GetTimeString(float sec)
	{
		if(sec < 0)
		{
			sec = 0;
		}
		// The cast binds before the division, so this is whole seconds divided by 60.
		int minutes = (int)sec/60;
		int seconds = (int)sec - (minutes*60);
		int milisecond = (int)((sec - (int)sec) * 100);
		
		string milisecondSTR = milisecond.ToString();
		if(milisecond<10)
		{
			milisecondSTR = "0" + milisecond.ToString();
		}
		
		string s = seconds.ToString();
		if(seconds<10)
		{
			s = "0" + seconds.ToString();
		}
		string m = minutes.ToString();
		if(minutes<10)
		{
			m = "0" + minutes.ToString();
		}
		
		return m+":"+s+":"+milisecondSTR;
	}
}
