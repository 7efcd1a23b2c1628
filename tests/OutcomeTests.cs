/*
 * Tests how a level ends, with each case on a fresh scene from Level.Make. The countdown,
 * collisions and direct failure calls all have to freeze time, mute sound, print the end ad once
 * and set state Other. In the factory scene the failed panel reaches the origin, and the controls
 * panel and TouchWheel are gone. The airport scene keeps TouchWheel. Success instead raises the
 * current level and the stored maximum.
 */
using BusSimulator;
using UnityEngine;
using Xunit;

public class OutcomeTests {
	[Fact]
	public void ClockCountsDownAndTimesOutOnce () {
		GameManager manager = Level.Make(Level.Factory, 75.5f);
		Frames.Run(0.5f);
		Assert.Equal(GlobalScript.GameState.InGame, GlobalScript.gameState);
		// A 75.5 s limit less the half second already run leaves 75 s, shown as 01:15:00.
		Assert.Equal("01:15:00", manager.timeLabel.text);
		// 75.1 s more carries the clock just past zero, and the extra second gives the failed
		// panel time to reach the origin.
		Frames.Run(75.1f);
		Frames.Run(1);
		Assert.Equal("Time Out!", GameObject.Find("UI Root/Camera/LevelFailed/Texture/ReferenceLabel").GetComponent<UILabel>().text);
		Assert.Equal(Vector3.zero, Level.At("UI Root/Camera/LevelFailed"));
		Assert.False(Level.Active("UI Root/Camera/Panel") || Level.Active("TouchWheel"));
		Assert.True(Level.Ended());

		// The airport level with a 1 s limit has timed out after 2 s, yet it keeps TouchWheel and
		// turns the airplane's radar off.
		Level.Make(Level.Airport, 1);
		Frames.Run(2);
		Assert.True(Level.Active("TouchWheel"));
		Assert.False(GameObject.Find("Airplane").GetComponent<RadarSystem>().enabled);
		Assert.True(Level.Ended());
	}

	[Fact]
	public void TutorialHidesTheClockAndNeverTimesOut () {
		// A limit of 0 means a tutorial: the label is disabled, the flag is set, and after 2 s
		// time still runs at scale 1.
		GameManager manager = Level.Make(Level.Factory, 0);
		Frames.Run(2);
		Assert.False(manager.timeLabel.enabled);
		Assert.True(GlobalScript.tutorialFlag);
		Assert.Equal(GlobalScript.GameState.InGame, GlobalScript.gameState);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SecondHitFailsTheLevelWhenTheAllowanceIsTwo () {
		GameManager manager = Level.Make(Level.Factory);
		// With an allowance of 2, the first hit leaves the game running and the second ends it.
		manager.collisionEnterNum = 2;
		Engine.Step();
		manager.OnCollisionReceive();
		Assert.Equal(GlobalScript.GameState.InGame, GlobalScript.gameState);
		manager.OnCollisionReceive();
		Frames.Run(1);
		Assert.Equal(Vector3.zero, Level.At("UI Root/Camera/LevelFailed"));
		Assert.False(Level.Active("UI Root/Camera/Panel") || Level.Active("TouchWheel"));
		Assert.False(GameObject.Find("Truck").GetComponent<RadarSystem>().enabled);
		Assert.True(Level.Ended());

		// With an allowance of 1, the airport level fails on its first hit, which is delivered as
		// a message by name.
		Level.Make(Level.Airport).collisionEnterNum = 1;
		Engine.Step();
		GameObject.Find("GameManager").SendMessage("OnCollisionReceive");
		Assert.True(Level.Active("TouchWheel"));
		Assert.True(Level.Ended());
	}

	[Fact]
	public void FailureTurnsTheRadarOffAndKeepsTheAirportTouchWheel () {
		Level.Make(Level.Airport);
		Engine.Step();
		GameObject.Find("GameManager").SendMessage("FailedBehaviour");
		Assert.False(GameObject.Find("Airplane").GetComponent<RadarSystem>().enabled);
		Assert.True(Level.Active("TouchWheel"));
		Assert.True(Level.Ended());

		Level.Make(Level.Factory);
		Engine.Step();
		GameObject.Find("GameManager").SendMessage("FailedBehaviour");
		Frames.Run(1);
		Assert.False(GameObject.Find("Truck").GetComponent<RadarSystem>().enabled);
		Assert.False(Level.Active("TouchWheel") || Level.Active("UI Root/Camera/Panel"));
		Assert.Equal(Vector3.zero, Level.At("UI Root/Camera/LevelFailed"));
		Assert.True(Level.Ended());
	}

	[Fact]
	public void SuccessAdvancesTheLevelOnce () {
		GameManager manager = Level.Make(Level.Factory);
		GlobalScript.currentLevel = 2;
		GlobalScript.SetMaxLevelNo(2);
		Engine.Step();
		// Calling success twice still raises the level only from 2 to 3, and the stored maximum
		// with it.
		manager.LevelSuccess();
		manager.LevelSuccess();
		Frames.Run(1);
		Assert.Equal(3, GlobalScript.currentLevel);
		Assert.Equal(3, GlobalScript.GetMaxLevelNo());
		Assert.Equal(Vector3.zero, Level.At("LevelSuccess"));
		Assert.False(manager.HandlerObj.activeSelf || manager.ControllerObj.activeSelf);
		Assert.False(GameObject.Find("Truck").GetComponent<RadarSystem>().enabled);
		Assert.Equal(GlobalScript.GameState.Other, GlobalScript.gameState);
	}
}
