// The start: plays the engine's part for the opening. It makes each scene's objects as the
// engine would load them from the scene files, and steps frames until the next scene loads.
using System;
using UnityEngine;

public static class Program {
	// Build order; GameManager expects the factory scene at index 3 and the airport at 5.
	public static readonly string[] SceneOrder = { "PreLoad", "Splash", "LoadingScene", "Level1", "Level2", "Level3", "Level4" };

	static void Main () {
		Engine.Reset(SceneOrder);
		Console.WriteLine("Scene PreLoad");
		new GameObject("PreLoad").AddComponent<PreLoad>();
		RunUntilLoaded("Splash");

		SplashScene menu = MakeMenu();
		Engine.Step();
		menu.LevelButtonPress(menu.levelButtons[0]);
		RunUntilLoaded("LoadingScene");

		new GameObject("LoadManager").AddComponent<LoadManager>();
		RunUntilLoaded("Level1");
	}

	static void RunUntilLoaded (string scene) {
		for(int frame = 0; Engine.scenes[Application.loadedLevel] != scene; frame++)
		{
			if(frame == 10000)
				throw new InvalidOperationException(scene + " never loaded");
			Engine.Step();
		}
		Console.WriteLine("Scene " + scene + " loaded at " + Time.time.ToString("F2") + " s");
	}

	// The Splash scene's objects, under the names SplashScene looks up, with SplashScene wired to them.
	public static SplashScene MakeMenu () {
		Transform camera = Child(Child(null, "UI Root"), "Camera");
		Transform mainMenu = Panel(camera, "MainMenu", new Vector3(0, 0, 0));
		Child(Child(mainMenu, "Container"), "Container");
		Panel(camera, "ExitMenu", new Vector3(0, 1000, 0));
		Transform levelSelect = Panel(camera, "LevelSelect", new Vector3(1500, 0, 0));

		SplashScene menu = new GameObject("SplashScene").AddComponent<SplashScene>();
		menu.levelButtons = new GameObject[4];
		for(int i = 0; i < 4; i++)
		{
			GameObject button = Child(levelSelect, "Level" + (i + 1)).gameObject;
			button.AddComponent<UISprite>();
			button.AddComponent<UIButton>();
			menu.levelButtons[i] = button;
		}
		GameObject sound = Child(mainMenu, "Sound").gameObject;
		menu.soundSprite = sound.AddComponent<UISprite>();
		sound.AddComponent<UIButton>();
		menu.loadingPanel = Child(camera, "LoadingPanel").gameObject;
		menu.loadingPanel.SetActive(false);
		return menu;
	}

	public static Transform Child (Transform parent, string name) {
		Transform child = new GameObject(name).transform;
		child.parent = parent;
		return child;
	}

	static Transform Panel (Transform parent, string name, Vector3 position) {
		Transform panel = Child(parent, name);
		panel.localPosition = position;
		panel.gameObject.AddComponent<SpringPanel>().enabled = false;
		return panel;
	}
}
