/*
 * Tests the menu scene by building it with a chosen stored maximum level and sound setting, then
 * calling its button handlers or queuing Escape and stepping frames. Each check reads shared
 * static state afterwards: the game state, current and stored level, audio volume, panel local
 * positions and the lines Engine records as printed. Every test begins with Engine.Reset, directly
 * or through Menu, so no state carries over between tests.
 */
using System.Linq;
using BusSimulator;
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Stores a maximum only when it is positive, so 0 keeps the reset default, under which only
	/// the first button is unlocked; the closing step lets the menu's start-up code run before
	/// anything is checked.
	/// </summary>
	static SplashScene Menu (int storedMaxLevel, bool sound) {
		Engine.Reset(Program.SceneOrder);
		if(storedMaxLevel > 0)
			GlobalScript.SetMaxLevelNo(storedMaxLevel);
		GlobalScript.soundState = sound;
		GlobalScript.currentLevel = 0;
		SplashScene menu = Program.MakeMenu();
		Engine.Step();
		return menu;
	}

	/// <summary>
	/// Each entry is the button's sprite name, a slash and its normal sprite, so an unlocked button
	/// shows "/" and a locked one "Lock/Lock".
	/// </summary>
	static string[] Sprites (SplashScene menu) {
		return menu.levelButtons.Select(b => b.GetComponent<UISprite>().spriteName + "/" + b.GetComponent<UIButton>().normalSprite).ToArray();
	}

	[Fact]
	public void MenuOpensWithSoundStateAndLocksLevelsAboveTheStoredMaximum () {
		SplashScene menu = Menu(0, true);
		Assert.Equal(GlobalScript.GameState.Menu, GlobalScript.gameState);
		Assert.Equal("Sound_1", menu.soundSprite.spriteName);
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(new[] { "/", "Lock/Lock", "Lock/Lock", "Lock/Lock" }, Sprites(menu));
		// Opening the menu prints exactly these two ad calls, in this order and nothing else.
		Assert.Equal(new[] { "ConsoliAds ShowAd 0", "ConsoliAds showAdmobBanner" }, Engine.printed);

		// A stored maximum of 3 unlocks the first three of the four buttons, and sound off sets
		// the volume to 0.
		menu = Menu(3, false);
		Assert.Equal("Sound_2", menu.soundSprite.spriteName);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(new[] { "/", "/", "/", "Lock/Lock" }, Sprites(menu));
	}

	[Fact]
	public void SoundButtonFlipsSoundSpriteButtonAndVolume () {
		SplashScene menu = Menu(0, true);
		UIButton button = menu.soundSprite.GetComponent<UIButton>();
		menu.SoundButtonPress();
		Assert.False(GlobalScript.soundState);
		Assert.Equal("Sound_2", menu.soundSprite.spriteName);
		Assert.Equal("Sound_2", button.normalSprite);
		Assert.Equal(0, AudioListener.volume);
		menu.SoundButtonPress();
		Assert.True(GlobalScript.soundState);
		Assert.Equal("Sound_1", menu.soundSprite.spriteName);
		Assert.Equal("Sound_1", button.normalSprite);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void PanelsSpringBetweenMenuLevelSelectAndExitMenu () {
		SplashScene menu = Menu(0, true);
		menu.PlayButtonPress();
		Assert.True(menu.loadingPanel.activeSelf);
		Assert.Contains("ConsoliAds ShowAd 1", Engine.printed);
		// After 3.9 s the panels have already swapped while the state is still Menu; after 0.2 s
		// more the loading panel is hidden and the state is LevelSelect, so the switch falls
		// between about 3.9 and 4.1 s.
		Frames.Run(3.9f);
		Assert.Equal(new Vector3(0, 1000, 0), Level.At("MainMenu"));
		Assert.Equal(Vector3.zero, Level.At("LevelSelect"));
		Assert.Equal(GlobalScript.GameState.Menu, GlobalScript.gameState);
		Frames.Run(0.2f);
		Assert.False(menu.loadingPanel.activeSelf);
		Assert.Equal(GlobalScript.GameState.LevelSelect, GlobalScript.gameState);

		// Escape in LevelSelect is the Back button.
		Input.keysDown.Add(KeyCode.Escape);
		Frames.Run(4.1f);
		Assert.Equal(Vector3.zero, Level.At("MainMenu"));
		// Going back moves LevelSelect off to x 1500 and returns MainMenu to the origin.
		Assert.Equal(new Vector3(1500, 0, 0), Level.At("LevelSelect"));
		Assert.Equal(GlobalScript.GameState.Menu, GlobalScript.gameState);
		Assert.False(menu.loadingPanel.activeSelf);

		// Escape in the main menu opens the exit menu and moves MainMenu down to y -1000; No
		// reverses both moves, and Yes records Quit as the last printed line.
		Input.keysDown.Add(KeyCode.Escape);
		Frames.Run(1);
		Assert.Equal(GlobalScript.GameState.Quit, GlobalScript.gameState);
		Assert.Equal(Vector3.zero, Level.At("ExitMenu"));
		Assert.Equal(new Vector3(0, -1000, 0), Level.At("MainMenu"));
		menu.QuitNoButtonPress();
		Frames.Run(1);
		Assert.Equal(GlobalScript.GameState.Menu, GlobalScript.gameState);
		Assert.Equal(new Vector3(0, 1000, 0), Level.At("ExitMenu"));
		Assert.Equal(Vector3.zero, Level.At("MainMenu"));
		menu.QuitYesButtonPress();
		Assert.Equal("Quit", Engine.printed.Last());
	}

	[Fact]
	public void LevelButtonLoadsAnUnlockedLevelOnly () {
		SplashScene menu = Menu(0, true);
		// Button 1 is locked with no stored maximum, so the press leaves the level at 0 and the
		// scene unchanged.
		menu.LevelButtonPress(menu.levelButtons[1]);
		Engine.Step();
		Assert.Equal(0, GlobalScript.currentLevel);
		Assert.Equal("PreLoad", Frames.Scene);

		menu = Menu(2, true);
		// With a maximum of 2 the Level2 button is open: its press sets the level to 2, hides the
		// banner ad and loads LoadingScene.
		menu.LevelButtonPress(GameObject.Find("Level2"));
		Engine.Step();
		Assert.Equal(2, GlobalScript.currentLevel);
		Assert.Equal("LoadingScene", Frames.Scene);
		Assert.Contains("ConsoliAds hideAdmobBanner", Engine.printed);
	}

	[Fact]
	public void LinksOpenTheirThreeAddresses () {
		SplashScene menu = Menu(0, true);
		menu.MoreButtonPress();
		menu.PrivacyButtonPress();
		menu.RateButtonPress();
		// Distinct ensures the three presses open three different addresses.
		Assert.Equal(3, Engine.printed.Where(line => line.StartsWith("OpenURL http")).Distinct().Count());
	}

	[Fact]
	public void LoadingSceneRaisesTheStoredMaximumAndLoadsTheLevel () {
		// A stored value below the level (1) is raised to 3, and one above it (5) is kept, which
		// is what Math.Max gives.
		foreach(int stored in new[] { 1, 5 })
		{
			Engine.Reset(Program.SceneOrder);
			GlobalScript.SetMaxLevelNo(stored);
			GlobalScript.currentLevel = 3;
			// Time scale starts at 0 so the check after one step shows that the load manager sets
			// it back to 1.
			Time.timeScale = 0;
			new GameObject("LoadManager").AddComponent<LoadManager>();
			Engine.Step();
			Assert.Equal("Level3", Frames.Scene);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(System.Math.Max(stored, 3), GlobalScript.GetMaxLevelNo());
		}
	}
}
