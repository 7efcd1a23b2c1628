using System.Linq;
using BusSimulator;
using UnityEngine;
using Xunit;

public class AirplaneTests {
	// The airport scene with the airplane wired as in the level, and the gear slider at the value.
	static PlaneController Plane (float gearSlider) {
		Level.Make(Level.Airport);
		// speed is static and would otherwise carry over from the previous test.
		PlaneController.speed = 0;
		GameObject airplane = GameObject.Find("Airplane");
		PlaneController plane = airplane.AddComponent<PlaneController>();
		plane.rigidbodyPos = airplane.transform;
		// One source serves both roles, so the crash clip shows up in Engine.printed as "Airplane
		// plays once crash".
		plane.engineAudioSource = plane.otherAudioSource = airplane.AddComponent<AudioSource>();
		plane.crashSound = new AudioClip { name = "crash" };
		plane.ctrl = airplane.AddComponent<TouchController>();
		plane.FireParticle = new GameObject("Fire");
		// The collider lets the landing test send this object as the trigger's argument, and it
		// puts the plane in reach of Physics.Raycast.
		airplane.AddComponent<Collider>();
		GameObject gear = new GameObject("GearSlider");
		gear.AddComponent<UISlider>().value = gearSlider;
		gear.AddComponent<GearGUIControl>();
		return plane;
	}

	static void Slider (float value) {
		GameObject.Find("GearSlider").GetComponent<UISlider>().value = value;
		Engine.Step();
	}

	[Fact]
	public void FlightEasesSpeedTowardTheGearTargetAndMovesAlongTheHeading () {
		PlaneController plane = Plane(0.5f);
		// At gear slider 0.5 the speed eases upward: near 2 after one run and exactly 8 after four
		// more, with gravity switched on only once at speed.
		Frames.Run(1);
		Assert.InRange(PlaneController.speed, 1.9f, 2.05f);
		Assert.False(plane.rigidbody.useGravity);
		Frames.Run(4);
		Assert.Equal(8, PlaneController.speed);
		Assert.True(plane.rigidbody.useGravity);
		float z = plane.transform.position.z;
		// A 1/64 s step keeps the numbers exact: velocity.z of 80 moves the plane 80 × 1/64 = 1.25
		// along z, since gravity only changes y.
		Engine.Step(1f / 64);
		Assert.Equal(80, plane.rigidbody.velocity.z, 3);
		Assert.Equal(80f / 64, plane.transform.position.z - z, 3);

		PlaneController.isAirField = false;
		// Off the runway the plane plans a speed of 23.
		Engine.Step();
		Assert.Equal(23, plane.plannedSpeed);

		PlaneController.isAirField = true;
		// Outside the game state, a slider at 0 stops the plane outright.
		GlobalScript.gameState = GlobalScript.GameState.Other;
		Slider(0);
		Engine.Step();
		Assert.Equal(0, PlaneController.speed);
		Assert.Equal(0, plane.rigidbody.velocity.z);
	}

	[Fact]
	public void FlightSteersClimbsAndRefusesTheStickDescentOnTheRunway () {
		PlaneController plane = Plane(0.9f);
		Input.axes["Horizontal"] = 1;
		Frames.Run(6);
		// A horizontal input of 1 for six runs gives a sideways velocity above 1.
		Assert.True(plane.rigidbody.velocity.x > 1);
		Input.axes["Horizontal"] = 0;
		plane.ctrl.axes["Vertical"] = 1;
		// While isAirField is set, a stick value of 1 on the touch controller leaves plannedHeight
		// at 0; once off the runway the same input plans -2.
		Engine.Step();
		Assert.Equal(0, plane.plannedHeight);

		PlaneController.isAirField = false;
		Engine.Step();
		Assert.Equal(-2, plane.plannedHeight);
		plane.ctrl.axes["Vertical"] = 0;
		// A Vertical input of -1 from the engine axes climbs instead, above 10 upward, and banks
		// the plane about z.
		Input.axes["Vertical"] = -1;
		Frames.Run(1);
		Assert.True(plane.rigidbody.velocity.y > 10);
		Assert.NotEqual(0, plane.transform.localEulerAngles.z);
	}

	[Fact]
	public void GearLeverSetsGearAndTakeOff () {
		Plane(0.9f);
		Engine.Step();
		Assert.Equal(4, PlaneController.gearLevel);
		// Slider 0.9 gives gear 4 and 0.5 gives gear 2; dropping to 0 leaves gear 2 and no
		// take-off.
		Slider(0.5f);
		Assert.Equal(2, PlaneController.gearLevel);
		Slider(0);
		Assert.Equal(2, PlaneController.gearLevel);
		Assert.False(PlaneController.isTakeOff);
		// 0.15 selects gear 0, sets isTakeOff and settles speed just under 8; 0.05 clears
		// isTakeOff.
		Slider(0.15f);
		Engine.Step();
		Assert.Equal(0, PlaneController.gearLevel);
		Assert.True(PlaneController.isTakeOff);
		Assert.InRange(PlaneController.speed, 7.9f, 8);
		Slider(0.05f);
		Assert.False(PlaneController.isTakeOff);
	}

	[Fact]
	public void BrakeReversesOnTheRunwayNoseAgainstTheMotion () {
		PlaneController plane = Plane(0.5f);
		EventHandler buttons = new GameObject("Buttons").AddComponent<EventHandler>();
		buttons.EventReceiveObj = plane.gameObject;
		Frames.Run(5);
		buttons.BrakeButtonPress();
		Frames.Run(3);
		// Holding the brake for three runs drives speed to -2.4: the plane moves backwards along z
		// faster than 20 while its nose still points along +z.
		Assert.Equal(-2.4f, PlaneController.speed, 3);
		Assert.True(plane.rigidbody.velocity.z < -20 && plane.transform.forward.z > 0.9f);
		Slider(0.9f);
		// With the slider at 0.9 the reverse speed reaches -3; releasing the brake turns speed
		// positive again within two runs.
		Frames.Run(1);
		Assert.Equal(-3, PlaneController.speed);
		buttons.BrakeButtonReleased();
		Frames.Run(2);
		Assert.True(PlaneController.speed > 0);
	}

	[Fact]
	public void WallCrashStopsThePlaneAndFailsTheLevelAfterATenthOfASecond () {
		PlaneController plane = Plane(0.5f);
		Frames.Run(1);
		plane.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = Level.Touching("bump") });
		// A contact with an object named bump does not kill the plane.
		Engine.Step();
		Assert.False(PlaneController.dead);
		Vector3 crashedAt = plane.transform.position;
		plane.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = Level.Touching("wall", "wall") });
		// The contact with the wall stops the plane, spawns the fire clone where it stood and
		// plays the crash clip, but 0.05 s later the state is still InGame.
		Engine.Step(0.05f);
		Assert.Equal(Vector3.zero, plane.rigidbody.velocity);
		Assert.Equal(crashedAt, GameObject.Find("Fire(Clone)").transform.position);
		Assert.Contains("Airplane plays once crash", Engine.printed);
		Assert.Equal(GlobalScript.GameState.InGame, GlobalScript.gameState);
		Vector3 stoppedAt = plane.transform.position;
		Engine.Step(0.04f);
		Assert.Equal(stoppedAt, plane.transform.position);
		// 0.05 + 0.04 = 0.09 s is still short of a tenth; the further 0.06 passes it, and the
		// level ends.
		Engine.Step(0.06f);
		Assert.True(Level.Ended());
	}

	[Fact]
	public void RunwayZoneTracksTheAirplane () {
		Engine.Reset();
		GameObject runway = new GameObject("Runway");
		runway.AddComponent<AirplaneField>();
		PlaneController.isAirField = false;
		// Entering and leaving with the airplane sets and clears isAirField; entering with the
		// truck leaves it clear.
		runway.SendMessage("OnTriggerEnter", Level.Touching("Airplane", "AirPlane"));
		Assert.True(PlaneController.isAirField);
		runway.SendMessage("OnTriggerExit", Level.Touching("Airplane", "AirPlane"));
		Assert.False(PlaneController.isAirField);
		runway.SendMessage("OnTriggerEnter", Level.Touching("Truck", "Player"));
		Assert.False(PlaneController.isAirField);
	}

	static AirFieldTarget LandingTarget () {
		GameObject indicator = new GameObject("Indicator");
		indicator.AddComponent<Renderer>();
		AirFieldTarget target = new GameObject("Target").AddComponent<AirFieldTarget>();
		target.indicator = indicator;
		target.signing = true;
		return target;
	}

	[Fact]
	public void LandingSlowOnTheRunwayPassesTheLevelOnceAndHidesTheIndicator () {
		Plane(0.5f);
		AirFieldTarget target = LandingTarget();
		target.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("Airplane").GetComponent<Collider>());
		float[] alphas = Level.Alphas(target.indicator.transform);
		// A fast plane on the target makes the indicator flicker between near 0 and near 1 and
		// does not pass the level; ending signing fades it to 0.
		Assert.True(alphas.Min() < 0.1f && alphas.Max() > 0.9f);
		Assert.Equal(0, Level.Printed("ConsoliAds ShowAd 3"));
		target.signing = false;
		Engine.Step();
		Assert.Equal(0, Level.Alpha(target.indicator.transform));

		// At slider 0.05 the plane is slow: the indicator stays hidden, the level ends and
		// LevelSuccess shows at the origin.
		Plane(0.05f);
		target = LandingTarget();
		target.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("Airplane").GetComponent<Collider>());
		Assert.True(Level.Alphas(target.indicator.transform).All(a => a == 0));
		Assert.True(Level.Ended());
		Assert.Equal(Vector3.zero, Level.At("LevelSuccess"));
	}

	[Fact]
	public void AltitudeIsTheDistanceToTheGroundBelowOrTheHeight () {
		Engine.Reset();
		AltitudeCalculateScript altimeter = new GameObject("Airplane").AddComponent<AltitudeCalculateScript>();
		altimeter.transform.position = new Vector3(0, 50, 0);
		GameObject ground = new GameObject("Ground");
		ground.AddComponent<Collider>().size = new Vector3(100, 2, 100);
		ground.transform.position = new Vector3(0, 19, 0);
		// The ground box is centred at y 19 with height 2, so its top is 20 and the downward
		// distance from y 50 is 30.
		Engine.Step();
		Assert.Equal(30, altimeter.Altitude);
		ground.SetActive(false);
		// Raycast skips inactive objects, so with the ground off nothing is hit and the altitude
		// falls back to the height, 50.
		Engine.Step();
		Assert.Equal(50, altimeter.Altitude);
	}

	[Fact]
	public void PropellerTurnsAndHandleShowsOnlyInGame () {
		Engine.Reset();
		Transform propeller = new GameObject("Propeller").AddComponent<Propella>().transform;
		PlaneDirectionController direction = new GameObject("Direction").AddComponent<PlaneDirectionController>();
		direction.AirplaneHandle = new GameObject("Handle");
		GlobalScript.gameState = GlobalScript.GameState.InGame;
		Engine.Step();
		// One step turns the propeller by -18°, which localEulerAngles wraps to 342; it keeps
		// turning outside the game, reaching 324, while the handle is shown only in InGame.
		Assert.Equal(342, propeller.localEulerAngles.z, 2);
		Assert.True(direction.AirplaneHandle.activeSelf);
		GlobalScript.gameState = GlobalScript.GameState.Other;
		Engine.Step();
		Assert.Equal(324, propeller.localEulerAngles.z, 2);
		Assert.False(direction.AirplaneHandle.activeSelf);
	}
}
