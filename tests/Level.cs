using System.Linq;
using BusSimulator;
using UnityEngine;

// A level scene made as the engine would load it: the objects GameManager looks up, under their
// names, and the vehicle, "Airplane" in the airport scene (5), else "Truck", with its radar.
static class Level {
	public const int Factory = 3, Airport = 5, Other = 4;

	public static GameManager Make (int sceneIndex, float levelLimitNum = 0) {
		Engine.Reset(Program.SceneOrder);
		Application.LoadLevel(Program.SceneOrder[sceneIndex]);
		Engine.Step();
		GlobalScript.brakeState = false;
		Transform camera = Program.Child(Program.Child(null, "UI Root"), "Camera");
		Program.Child(Program.Child(Panel(camera, "LevelFailed"), "Texture"), "ReferenceLabel").gameObject.AddComponent<UILabel>();
		Program.Child(camera, "Panel");
		Panel(camera, "LevelSuccess");
		new GameObject("TouchWheel");
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		GameObject vehicle = sceneIndex == Airport ? new GameObject("Airplane") { tag = "AirPlane" } : new GameObject("Truck") { tag = "Player" };
		vehicle.AddComponent<RadarSystem>();
		vehicle.AddComponent<Rigidbody>().useGravity = false;

		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.timeLabel = Program.Child(camera, "TimeLabel").gameObject.AddComponent<UILabel>();
		manager.HandlerObj = new GameObject("Handler");
		manager.ControllerObj = new GameObject("Controller");
		manager.levelLimitNum = levelLimitNum;
		return manager;
	}

	static Transform Panel (Transform parent, string name) {
		Transform panel = Program.Child(parent, name);
		panel.localPosition = new Vector3(0, 1000, 0);
		panel.gameObject.AddComponent<SpringPanel>().enabled = false;
		return panel;
	}

	public static bool Active (string name) {
		return GameObject.Find(name) != null;
	}

	public static Vector3 At (string name) {
		return GameObject.Find(name).transform.localPosition;
	}

	// A collider of another object, as the host hands it with a contact message.
	public static Collider Touching (string name, string tag = "Untagged") {
		return new GameObject(name) { tag = tag }.AddComponent<Collider>();
	}

	public static float Alpha (Component c) {
		return c.renderer.material.color.a;
	}

	// The object's alpha at each frame of one second.
	public static float[] Alphas (Component c) {
		return Enumerable.Range(0, 64).Select(i => { Engine.Step(1f / 64); return Alpha(c); }).ToArray();
	}

	public static int Printed (string line) {
		return Engine.printed.FindAll(l => l == line).Count;
	}

	// The level was failed or passed: time frozen, sound off, the level-end ad, state Other.
	public static bool Ended () {
		return Time.timeScale == 0 && AudioListener.volume == 0 && Printed("ConsoliAds ShowAd 3") == 1
			&& GlobalScript.gameState == GlobalScript.GameState.Other;
	}
}
