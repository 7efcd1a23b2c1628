/*
 * Tests the in-level vehicle and prop components, each on objects built by hand after Engine.Reset
 * or Level.Make. Physics and trigger contacts are delivered by SendMessage, as the host would hand
 * them. Several cases check that a mishap or a finished task ends the level through Level.Ended,
 * which needs the end ad printed exactly once. Others step frames of 1/64 s and then read
 * positions, alphas, joint links and sprite names.
 */
using System.Linq;
using BusSimulator;
using UnityEngine;
using Xunit;

public class VehicleTests {
	/// <summary>
	/// The ring's indicator is its own object, and it is marked last exactly when no next ring is
	/// given.
	/// </summary>
	static RingSign Ring (string name, GameObject next) {
		RingSign ring = new GameObject(name).AddComponent<RingSign>();
		ring.indicator = ring.gameObject;
		ring.gameObject.AddComponent<Renderer>();
		ring.signing = true;
		ring.NextTarget = next;
		ring.lastTarget = next == null;
		return ring;
	}

	[Fact]
	public void ParkingAlignedAndStoppedOpensTheNextRingThenPassesTheLevelOnce () {
		Level.Make(Level.Other);
		// The current level starts at 9, so passing the level is seen as the step to 10.
		GlobalScript.currentLevel = 9;
		// The follow joint is looked up by this name, and its break force reads 0 once the first
		// ring opens the next.
		new GameObject("FollowTruck").AddComponent<CharacterJoint>();
		RingSign last = Ring("Ring2", null);
		RingSign first = Ring("Ring1", last.gameObject);
		last.gameObject.SetActive(false);
		FrontTrigger front = Program.Child(first.transform, "Front").gameObject.AddComponent<FrontTrigger>();
		front.ringSign = first;
		BackTrigger back = Program.Child(last.transform, "Back").gameObject.AddComponent<BackTrigger>();
		back.ringSign = last;
		GameObject truck = GameObject.Find("Truck");
		// The truck enters the front trigger with a small forward speed. At 30 degrees the first
		// ring stays active both while moving and after stopping, so being stopped is not enough
		// without alignment.
		truck.rigidbody.velocity = new Vector3(0, 0, 0.01f);
		Engine.Step();
		Collider player = Level.Touching("TruckBody", "Player");
		front.gameObject.SendMessage("OnTriggerEnter", player);
		truck.transform.rotation = Quaternion.Euler(0, 30, 0);
		Frames.Run(1);
		truck.rigidbody.velocity = Vector3.zero;
		Frames.Run(1);
		Assert.True(first.gameObject.activeSelf);

		// Turned to 5 degrees while stopped, one frame hides the first ring, shows the last and
		// sets the follow joint's break force to 0.
		truck.transform.rotation = Quaternion.Euler(0, 5, 0);
		Engine.Step();
		Assert.False(first.gameObject.activeSelf);
		Assert.True(last.gameObject.activeSelf);
		Assert.Equal(0, GameObject.Find("FollowTruck").GetComponent<CharacterJoint>().breakForce);

		// Over one second the active last ring's alpha goes both above 0.9 and below 0.1, so it is
		// flashing.
		float[] alphas = Level.Alphas(last);
		Assert.True(alphas.Max() > 0.9f && alphas.Min() < 0.1f);
		// Reaching the back trigger of the last ring passes the level: 9 becomes 10, the ring's
		// alpha settles at 0 and the level ends.
		back.gameObject.SendMessage("OnTriggerEnter", player);
		Frames.Run(1);
		Assert.Equal(10, GlobalScript.currentLevel);
		Assert.Equal(0, Level.Alpha(last));
		Assert.True(Level.Ended());
	}

	// A fresh factory level per case: a second failure in one level finds no Panel to hide.
	static bool Fails (Collision collision, System.Action<GameObject> makeCargo) {
		// One step after building lets the new level's objects start before the cargo's contact
		// arrives.
		Level.Make(Level.Factory);
		Engine.Step();
		GameObject cargo = new GameObject("Cargo");
		makeCargo(cargo);
		cargo.SendMessage("OnCollisionEnter", collision);
		return Level.Ended();
	}

	[Fact]
	public void CargoOnTheGroundFailsTheLevel () {
		Collision onGround = new Collision { collider = Level.Touching("Ground", "ground") };
		// A road contact does not fail truck cargo, but a ground contact does; a target fails on
		// the ground only when it is marked as grass.
		Assert.False(Fails(new Collision { collider = Level.Touching("Road", "road") }, o => o.AddComponent<TruckCargo>()));
		Assert.True(Fails(onGround, o => o.AddComponent<TruckCargo>()));
		Assert.False(Fails(onGround, o => o.AddComponent<TargetBehaviour>()));
		Assert.True(Fails(onGround, o => o.AddComponent<TargetBehaviour>().isGrass = true));

		ContactPoint lid = new ContactPoint { thisCollider = Level.Touching("Lid"), otherCollider = onGround.collider };
		ContactPoint body = new ContactPoint { thisCollider = Level.Touching("Body"), otherCollider = onGround.collider };
		// With the level-4 flag, a ground contact through Lid alone does not fail, while Lid
		// together with Body does.
		onGround.contacts = new[] { lid };
		Assert.False(Fails(onGround, o => o.AddComponent<TargetBehaviour>().level4Flag = true));
		onGround.contacts = new[] { lid, body };
		Assert.True(Fails(onGround, o => o.AddComponent<TargetBehaviour>().level4Flag = true));
	}

	[Fact]
	public void TrailerHitchConnectsOnlyOnTheCollider () {
		Engine.Reset();
		GlobalScript.currentLevel = 1;
		SimpleFollowObject hitch = new GameObject("Hitch").AddComponent<SimpleFollowObject>();
		hitch.characterJoint = hitch.gameObject.AddComponent<CharacterJoint>();
		hitch.targetRigidbody = new GameObject("Trailer").AddComponent<Rigidbody>();
		// After one step the hitch has set the current level from 1 to 4.
		Engine.Step();
		Assert.Equal(4, GlobalScript.currentLevel);
		// A contact from an object named Wheel leaves the joint unconnected, while one named
		// Collider links it to the trailer's body.
		hitch.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = Level.Touching("Wheel") });
		Assert.Null(hitch.characterJoint.connectedBody);
		hitch.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = Level.Touching("Collider") });
		Assert.Same(hitch.targetRigidbody, hitch.characterJoint.connectedBody);
	}

	[Fact]
	public void ForkLiftRaisesOuterThenChildAndLowersChildThenOuter () {
		Engine.Reset();
		ForkArmBehaviour arm = new GameObject("Arm").AddComponent<ForkArmBehaviour>();
		arm.childArm = Program.Child(arm.transform, "ChildArm");
		arm.thirdState = 0.5f;
		arm.childThirdState = 0.25f;
		arm.heightRate = new GameObject("HeightSlider").AddComponent<UISlider>();
		Engine.Step();
		arm.UpwardButtonPress();
		Frames.Run(2);
		Assert.Equal(0.4f, arm.transform.localPosition.y, 2);
		Assert.Equal(0, arm.childArm.localPosition.y);
		Frames.Run(2);
		Assert.Equal(0.5f, arm.transform.localPosition.y, 2);
		Assert.Equal(0.25f, arm.childArm.localPosition.y, 2);
		Assert.Equal(1, arm.heightRate.value, 1);
		arm.UpwardButtonRelease();
		arm.BackwardButtonPress();
		Frames.Run(1);
		Assert.Equal(0.05f, arm.childArm.localPosition.y, 2);
		Assert.Equal(0.5f, arm.transform.localPosition.y, 2);
		Frames.Run(1);
		Assert.Equal(0, arm.childArm.localPosition.y, 2);
		Assert.Equal(0.35f, arm.transform.localPosition.y, 2);
		// After the release the outer arm holds at 0.35.
		arm.BaclwardButtonRelease();
		Frames.Run(1);
		Assert.Equal(0.35f, arm.transform.localPosition.y, 2);
		Assert.Equal(0.47f, arm.heightRate.value, 2);
	}

	[Fact]
	public void ForkTiltAlternatesEachButtonTwoSecondsAfterTheOther () {
		Engine.Reset();
		GameObject forks = new GameObject("Forks");
		forks.AddComponent<TweenRotation>().enabled = false;
		ForkArmRotation tilt = forks.AddComponent<ForkArmRotation>();
		Engine.Step();
		// The normal press right after slide has no effect, since 1.5 s later the forks sit at 354
		// degrees. A second normal press at 1.5 s still changes nothing, while a third at 2.5 s,
		// over two seconds after slide, brings them back to 0.
		tilt.slideButtonPress();
		tilt.normalButtonPress();
		Frames.Run(1.5f);
		Assert.Equal(354, forks.transform.localEulerAngles.x, 2);
		tilt.normalButtonPress();
		Frames.Run(1);
		Assert.Equal(354, forks.transform.localEulerAngles.x, 2);
		tilt.normalButtonPress();
		Frames.Run(1.5f);
		Assert.Equal(0, forks.transform.localEulerAngles.x, 2);
	}

	[Fact]
	public void DeliveryZoneCountsDroppedBoxesAndFlashesWhileTrue () {
		GameManager manager = Level.Make(Level.Other);
		SimpleTransparent1 zone = new GameObject("Zone").AddComponent<SimpleTransparent1>();
		zone.gameObject.AddComponent<Renderer>();
		zone.targetNum = 2;
		zone.gameManager = manager.gameObject;
		zone.forklift = new GameObject("Forklift").transform;
		zone.isTrue = true;
		Collider box = Level.Touching("Box", "Target");
		// Drop 0 leaves before the forklift moves away, drop 1 leaves after it, and drops 2 and 3
		// stay. The ad check at each drop shows the level never ends while the forklift is still
		// at the zone, only after it moves 11 units off. With a target of 2 the level has ended
		// after the four drops.
		for(int drop = 0; drop <= 3; drop++)
		{
			zone.forklift.position = Vector3.zero;
			zone.gameObject.SendMessage("OnTriggerEnter", box);
			if(drop == 0)
				zone.gameObject.SendMessage("OnTriggerExit", box);
			Frames.Run(0.5f);
			Assert.Equal(0, Level.Printed("ConsoliAds ShowAd 3"));
			zone.forklift.position = new Vector3(0, 0, 11);
			Engine.Step();
			if(drop == 1)
				zone.gameObject.SendMessage("OnTriggerExit", box);
		}
		Frames.Run(1);
		Assert.True(Level.Ended());
		// While isTrue holds, the zone's alpha stays partway between 0.01 and 0.5, and clearing
		// the flag sets it to 0 within one step.
		Assert.InRange(Level.Alpha(zone), 0.01f, 0.5f);
		zone.isTrue = false;
		Engine.Step();
		Assert.Equal(0, Level.Alpha(zone));

		SimpleTransparent flash = new GameObject("Flash").AddComponent<SimpleTransparent>();
		flash.gameObject.AddComponent<Renderer>();
		flash.isTrue = true;
		Engine.Step();
		Assert.True(Level.Alpha(flash) > 0);
		// For SimpleTransparent, a trigger exit alone brings the alpha to 0 on the next step.
		flash.gameObject.SendMessage("OnTriggerExit", box);
		Engine.Step();
		Assert.Equal(0, Level.Alpha(flash));
	}

	[Fact]
	public void BoatFloatsUprightSinksAfterTheWaterAndFailsTilted () {
		Level.Make(Level.Other);
		Transform water = new GameObject("Water").transform;
		Collider waterCollider = water.gameObject.AddComponent<Collider>();
		FloatScript floating = new GameObject("BoatRoot").AddComponent<FloatScript>();
		floating.enabled = false;
		BoatBehaviour boat = Program.Child(floating.transform, "Boat").gameObject.AddComponent<BoatBehaviour>();
		boat.gameObject.AddComponent<Rigidbody>().useGravity = false;
		boat.water = water;
		Engine.Step();
		// Entering the water upright keeps gravity off and turns floating on, which moves the root
		// off y 0. Leaving the water turns gravity on and floating off without ending the level.
		boat.gameObject.SendMessage("OnTriggerEnter", waterCollider);
		Frames.Run(0.5f);
		Assert.False(boat.rigidbody.useGravity);
		Assert.True(floating.enabled);
		Assert.NotEqual(0, floating.transform.position.y);
		boat.gameObject.SendMessage("OnTriggerExit", waterCollider);
		Assert.True(boat.rigidbody.useGravity);
		Assert.False(floating.enabled);
		Assert.Equal(0, Level.Printed("ConsoliAds ShowAd 3"));

		// Entering the water tilted 60 degrees fails the level and leaves floating off.
		boat.transform.rotation = Quaternion.Euler(60, 0, 0);
		boat.gameObject.SendMessage("OnTriggerEnter", waterCollider);
		Assert.True(Level.Ended());
		Assert.False(floating.enabled);
	}

	[Fact]
	public void PassengerWalksToItsDirectionRunningAndHidesOnCollision () {
		Engine.Reset();
		new GameObject("PassangerDirection").transform.position = new Vector3(10, 0, 0);
		Passanger passenger = new GameObject("Passenger").AddComponent<Passanger>();
		passenger.gameObject.AddComponent<Animation>();
		Frames.Run(1);
		// The passenger does not move before AllowMove.
		Assert.Equal(Vector3.zero, passenger.transform.position);
		passenger.AllowMove();
		Frames.Run(1);
		// Once allowed, it moves toward PassangerDirection at 2 units per second, faces +x and
		// plays Run; a collision, here with Bus, deactivates it.
		Assert.Equal(2, passenger.transform.position.x, 2);
		Assert.Equal(1, passenger.transform.forward.x, 3);
		Assert.Contains("Passenger plays Run", Engine.printed);
		passenger.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = Level.Touching("Bus") });
		Assert.False(passenger.gameObject.activeSelf);
	}

	[Fact]
	public void ButtonsReachTheAirplaneAndToggleTheGearSprite () {
		Engine.Reset();
		EventHandler buttons = new GameObject("Buttons").AddComponent<EventHandler>();
		buttons.EventReceiveObj = new GameObject("Airplane");
		buttons.EventReceiveObj.AddComponent<PlaneController>();
		buttons.gearButton = new GameObject("GearButton").AddComponent<UIButton>();
		// Brake press and release set and clear the global brake flag. Each gear press alternates
		// the button's sprite between M_2 and M_1, and none of these calls print anything.
		buttons.BrakeButtonPress();
		Assert.True(GlobalScript.brakeState);
		buttons.BrakeButtonReleased();
		Assert.False(GlobalScript.brakeState);
		buttons.ForwardButtonPress();
		buttons.ForwardButtonReleased();
		buttons.GearButtonPress();
		Assert.Equal("M_2", buttons.gearButton.normalSprite);
		buttons.GearButtonPress();
		Assert.Equal("M_1", buttons.gearButton.normalSprite);
		Assert.Empty(Engine.printed);
	}

	[Fact]
	public void DontDestroyKeepsItsObjectThroughALevelLoad () {
		Engine.Reset(Program.SceneOrder);
		new GameObject("Music").AddComponent<DontDestroy>();
		new GameObject("Menu");
		Engine.Step();
		// Loading Level1 removes the plain Menu object but keeps Music, which carries DontDestroy.
		Application.LoadLevel("Level1");
		Engine.Step();
		Assert.Equal("Level1", Frames.Scene);
		Assert.NotNull(GameObject.Find("Music"));
		Assert.Null(GameObject.Find("Menu"));
	}
}
