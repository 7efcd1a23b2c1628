/*
 * Static state shared across scenes by GameManager, PlaneController and the input scripts: the
 * current GameState, the level index and the button flags, plus the highest level reached, which
 * persists in PlayerPrefs.
 */
using UnityEngine;
namespace BusSimulator
{
public class GlobalScript 
{
	public  enum GameState
	{
		Menu			= 0,
		LevelSelect 	= 1,
		MenuBriefing 	= 2,
		Pause			= 3,
		InGame			= 4,
		MissionBriefing = 5,
		Quit			= 6,
		Other			= 7
	}
	public static GlobalScript.GameState gameState;
	public static int currentLevel;
	
	public static bool soundState = true;
	
	public static bool heyZapState;
	
	public static bool showInterstitialFlag;
	
	public static bool gearStateFlag;
	
	public static bool forwardButtonPressFlag;
	public static bool brakeButtonPressFlag;
	
	public static bool tutorialFlag;
	
	public static bool isLeadBolt;
	public static bool brakeState = false;
	
	public static void SetMaxLevelNo(int levelno)
		{
		PlayerPrefs.SetInt("MaxLevelNo", levelno);
		}
	
	public static int GetMaxLevelNo()
		{
		// Returns 0 when the key has never been saved.
		return PlayerPrefs.GetInt("MaxLevelNo");
		}
}
}
