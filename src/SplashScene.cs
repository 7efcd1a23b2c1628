/*
 * Drives the main menu: Start sets the shared game state to Menu, applies the global sound
 * setting, locks level buttons beyond the highest level reached and shows ads. Button handlers
 * slide panels by giving SpringPanel components new targets, open external pages, toggle sound or
 * start a level. The Escape key routes to Quit or Back depending on the shared gameState. Play and
 * Back show a loading panel for four seconds before changing that state, so Escape during the wait
 * still acts on the earlier state.
 */
using UnityEngine;
using System.Collections;

public class SplashScene : MonoBehaviour {

	public UISprite soundSprite;
	
	private GameObject mainMenuObj;
	private GameObject exitMenuObj;
	private GameObject levelSelectObj;
	
	private GameObject mainMenuButtons;
	private GameObject exitMenuButtons;
	private GameObject levelSelectButtons;
	
	/// <summary>
	/// Indexed by level number minus one; Start indexes up to 3, so it expects at least four
	/// entries.
	/// </summary>
	public GameObject[] levelButtons;
	public GameObject loadingPanel;
	// Use this for initialization

	void Start () {

        BusSimulator.GlobalScript.gameState = BusSimulator.GlobalScript.GameState.Menu;
		// The speaker icon and listener volume follow the global soundState on entering the menu.
		if(BusSimulator.GlobalScript.soundState){
			soundSprite.spriteName = "Sound_1";
			AudioListener.volume = 1;
		}else{
			soundSprite.spriteName = "Sound_2";
			AudioListener.volume = 0;
		}
		
		mainMenuObj = GameObject.Find("UI Root/Camera/MainMenu");
		mainMenuButtons = GameObject.Find("UI Root/Camera/MainMenu/Container/Container");
		exitMenuObj = GameObject.Find("UI Root/Camera/ExitMenu");
		exitMenuButtons = GameObject.Find("UI Root/Camera/ExitMenu/Container/Container");
		levelSelectObj = GameObject.Find("UI Root/Camera/LevelSelect");

		int defaultLevelNo = BusSimulator.GlobalScript.GetMaxLevelNo();
		
		// A max of 0 is treated as 1 so that index 0, the first level, stays unlocked.
		if(defaultLevelNo == 0)
			defaultLevelNo = 1;
			
		// Locks indices from the max level up to 3; for example, a max of 2 locks indices 2 and 3,
		// that is levels 3 and 4, and a max of 4 or more locks nothing.
		for(int i = defaultLevelNo; i < 4; i++){
			levelButtons[i].GetComponent<UISprite>().spriteName = "Lock";
			levelButtons[i].GetComponent<UIButton>().normalSprite = "Lock";
		}

		// ConsoliAds Banner
		ConsoliAds.Instance.ShowAd(0);
		ConsoliAds.Instance.showAdmobBanner();
	}

	public void MoreButtonPress(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Bluefinch+Studio");
	}

	public void PrivacyButtonPress(){
		Application.OpenURL("http://www.bluefinch.example/privacy-policy.php");
	}

	public void RateButtonPress(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.bluefinch.airplane.pilot.transporter.cargo.flightpilot");
	}

   /// <summary>
   /// Flips the global soundState and sets both the sprite and the button's normalSprite, so the
   /// button's state changes keep the new icon.
   /// </summary>
   public void SoundButtonPress()
	{
		if(BusSimulator.GlobalScript.soundState){
			BusSimulator.GlobalScript.soundState = false;
			soundSprite.spriteName = "Sound_2";
			soundSprite.gameObject.GetComponent<UIButton>().normalSprite = "Sound_2";
			AudioListener.volume = 0;
		}else{
			BusSimulator.GlobalScript.soundState = true;
			soundSprite.spriteName = "Sound_1";
			soundSprite.gameObject.GetComponent<UIButton>().normalSprite = "Sound_1";
			AudioListener.volume = 1;
		}
	}	
		
	public void PlayButtonPress(){
		// Setting a target and enabling each SpringPanel starts the slide: MainMenu goes to y 1000
		// and LevelSelect to the origin.
		GameObject.Find("MainMenu").GetComponent<SpringPanel>().target = new Vector3(0, 1000, 0);
		GameObject.Find("MainMenu").GetComponent<SpringPanel>().enabled = true;
		GameObject.Find("LevelSelect").GetComponent<SpringPanel>().target = new Vector3(0, 0, 0);
		GameObject.Find("LevelSelect").GetComponent<SpringPanel>().enabled = true;
		loadingPanel.SetActive(true);
		StartCoroutine(AfterPlayButtonPress());
		ConsoliAds.Instance.ShowAd(1);
	}
	
	IEnumerator AfterPlayButtonPress()
	{
		// LevelSelect is set only after the wait, so Escape pressed meanwhile still opens the quit
		// prompt.
		yield return new WaitForSeconds(4.0f);
		loadingPanel.SetActive(false);
        BusSimulator.GlobalScript.gameState = BusSimulator.GlobalScript.GameState.LevelSelect;
	}
	
	public void BackButtonPress(){
		GameObject.Find("MainMenu").GetComponent<SpringPanel>().target = new Vector3(0, 0, 0);
		GameObject.Find("MainMenu").GetComponent<SpringPanel>().enabled = true;
		// MainMenu returns to the origin and LevelSelect slides off to x 1500.
		GameObject.Find("LevelSelect").GetComponent<SpringPanel>().target = new Vector3(1500, 0, 0);
		GameObject.Find("LevelSelect").GetComponent<SpringPanel>().enabled = true;
		loadingPanel.SetActive(true);
		StartCoroutine(AfterBackButtonPress());
		ConsoliAds.Instance.ShowAd(0);
	}
	
	IEnumerator AfterBackButtonPress()
	{
		// Until this runs the state stays LevelSelect, so Escape during the wait calls
		// BackButtonPress again.
		yield return new WaitForSeconds(4.0f);
        BusSimulator.GlobalScript.gameState = BusSimulator.GlobalScript.GameState.Menu;
		loadingPanel.SetActive(false);
	}
	
	public void QuitYesButtonPress(){
		Application.Quit();
	}
	
	public void QuitNoButtonPress(){
        // Going back to Menu lets Escape open the exit prompt again.
        BusSimulator.GlobalScript.gameState = BusSimulator.GlobalScript.GameState.Menu;
		GameObject.Find("MainMenu").GetComponent<SpringPanel>().target = new Vector3(0, 0, 0);
		GameObject.Find("MainMenu").GetComponent<SpringPanel>().enabled = true;
		GameObject.Find("ExitMenu").GetComponent<SpringPanel>().target = new Vector3(0, 1000, 0);
		GameObject.Find("ExitMenu").GetComponent<SpringPanel>().enabled = true;
	}
	
	public void QuitButtonPress(){
        // In the Quit state neither Escape branch in Update matches, so Escape does nothing on the
        // exit prompt.
        BusSimulator.GlobalScript.gameState = BusSimulator.GlobalScript.GameState.Quit;
		GameObject.Find("MainMenu").GetComponent<SpringPanel>().target = new Vector3(0, -1000, 0);
		GameObject.Find("MainMenu").GetComponent<SpringPanel>().enabled = true;
		GameObject.Find("ExitMenu").GetComponent<SpringPanel>().target = new Vector3(0, 0, 0);
		GameObject.Find("ExitMenu").GetComponent<SpringPanel>().enabled = true;
	}
		
	public void LevelButtonPress(GameObject obj){
		// Takes the sixth character of the button name as the level digit, so a name such as
		// Level3 gives 3; only one digit is read, and a non-digit makes int.Parse throw.
		string levelNo = obj.name.Substring(5,1);
		Debug.Log(levelNo);
		int level = int.Parse(levelNo);
		// Only unlocked buttons load a level; level - 1 converts the level number to an array
		// index.
		if(levelButtons[level-1].GetComponent<UISprite>().spriteName != "Lock"){
            Debug.Log("globalscriptcurrentlevel");
            Debug.Log("current level" + level);

			BusSimulator.GlobalScript.currentLevel = level;
			// The banner is hidden before leaving the menu scene.
			ConsoliAds.Instance.hideAdmobBanner();
			Application.LoadLevel("LoadingScene");

		}
	}
	// Update is called once per frame
	void Update () {
        // Escape is ignored in every state other than Menu and LevelSelect.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (BusSimulator.GlobalScript.gameState == BusSimulator.GlobalScript.GameState.Menu)
            {
                QuitButtonPress();
            }
            else if (BusSimulator.GlobalScript.gameState == BusSimulator.GlobalScript.GameState.LevelSelect)
            {
                BackButtonPress();
            }
        }
	}
}
