/*
 * Flies the player plane by writing the rigidbody velocity directly each physics step. Keyboard
 * and TouchController input set plannedSteer and plannedHeight. The gearLevel from GearGUIControl
 * picks a target speed from the ground or air table, chosen by the isAirField flag that
 * AirplaneField maintains, and speed ramps toward that target. A crash sets dead, which freezes
 * the body, and calls GameManager.FailedBehaviour 0.1 seconds later.
 */
using UnityEngine;
using System.Collections;

public class PlaneController : MonoBehaviour {
	public static bool isAirField = true;
	public static bool isTakeOff = false;
	public static float speed = 0;
	public static int gearLevel = 0;	//0~4 numeric
	public static float initPlanePosY = 0.03394961f;
	private float height = 0;
	private float steer = 0;
	
	public static bool dead = false;	//player's dead flag
	
	/// <summary>
	/// World heading in the horizontal plane; steer rotates it each step, and the velocity is built
	/// from it.
	/// </summary>
	private Vector3 dir = new Vector3(0,0,1);
	
	private Vector3 initAccel = Vector3.zero;
	
	public float lowSpeed = 1; // Speed when pressing up
	public float hiSpeed = 100; // Speed when pressing down
	
	public float horSens = 2;
	public float verSens = 2;
	public float FixedAltitude = 30;
	
	public float plannedHeight = 0; // Used for slowly changing the height
	public float plannedSteer = 0; // Used for slowly changing the rotation
	public float plannedSpeed = 0; // Used for slowly changing the speed
	
	public float heightDamping = 2; // Damping value for slerp
	public float steerDamping = 3; // Damping value for slerp
	public float speedDamping = 2; // Damping value for slerp
	
	// Visual Motion Banking
	public float planeHorRotation = 2.5f;
	public float planeVerRotation = 10;
	private Vector3 newRotation = new Vector3(0,0,0); // The current visual rotation of the plane;
	[HideInInspector]
	public bool isOpendWheel = true;
	
	
	public Transform rigidbodyPos; // The transform position of the mass rigidbody. (So it's easier to drag in editor)
	public float ForwardSpeed
	{
		get; private set;
	}
	
	public AudioClip engineLowSpeedSound;
	public AudioClip engineHighSpeedSound;
	public AudioClip engineFailSound;
	public AudioClip crashSound;
	public AudioSource engineAudioSource;
	public AudioSource otherAudioSource;
	
	private float initTime;
	
	
	// Use this for initialization
	void Start () {
		gameObject.rigidbody.centerOfMass = transform.InverseTransformPoint(rigidbodyPos.position);
		SetupPlane();
		plannedSpeed = lowSpeed;
		StartCoroutine(AfterStart());
		dead =false;
		SetupPlane();
	}
	IEnumerator AfterStart()
	{
		yield return new WaitForSeconds(2);
		rigidbody.useGravity = true;
	}
	// Update is called once per frame
	void Update () {
		if(dead)
		{
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
		Calculate();
	}
	public TouchController ctrl;
	private bool steerMsgShowed = false;
	
	void FixedUpdate()
	{
	if(!dead)
	{
			// Outside InGame the planned values and velocity are zeroed, but the rest of the step
			// still runs and takes plannedSpeed from gear 0 of the current table.
			if(BusSimulator.GlobalScript.gameState != BusSimulator.GlobalScript.GameState.InGame)
			{
				plannedSteer = 0;
				plannedHeight = 0;
				plannedSpeed = 0;
				gearLevel = 0;
				speed = 0;
				gameObject.rigidbody.velocity = Vector3.zero;
				gameObject.rigidbody.angularVelocity = Vector3.zero;
				Debug.Log(BusSimulator.GlobalScript.gameState.ToString());
			}
			if(sound_flag)
			{
				if(plannedSpeed<=10)
				{
					// Comparing clips first avoids restarting the loop every step; the switch
					// point is a planned speed of 10.
					if(engineAudioSource.clip != engineLowSpeedSound )
					{
						engineAudioSource.clip = engineLowSpeedSound;
						engineAudioSource.Play();
					}
				}
				else
				{
					if(engineAudioSource.clip != engineHighSpeedSound )
					{
						engineAudioSource.clip = engineHighSpeedSound;
						engineAudioSource.Play();
					}
				}
			}
			
			ReadKeybordInput();
			
			// Each step covers damping times deltaTime of the remaining gap; heightDamping 2 at a
			// 0.02 step closes 4% of it.
			height = Mathf.Lerp(height, plannedHeight, heightDamping*Time.deltaTime);
			steer = Mathf.Lerp(steer, plannedSteer, steerDamping*Time.deltaTime);
			
			if(isAirField)
			{
				//Gear Setting
				if(BusSimulator.GlobalScript.brakeState)
				{
					// Braking targets a reverse speed of 30% of the gear's ground speed, for
					// example -2.4 in gear 2.
					plannedSpeed = -groundSpeedLevel[gearLevel]*0.3f;
				}
				else
				{
					plannedSpeed = groundSpeedLevel[gearLevel];
				}
			}
			else
			{
				plannedSpeed = airSpeedLevel[gearLevel];
			}
	
	// With the slider between 0.1 and 0.2, gear 0 plans 0 on the ground while isTakeOff holds, so
	// speed is held near 8.
	if(isAirField && isTakeOff && plannedSpeed == 0 && speed<8 )
	{
		speed = 8;
	}
	else if ( speed < plannedSpeed)
	{
		// Speed rises by 2 per second and falls by 2, or by 4 when braking on the airfield.
		speed += Time.deltaTime * 2.0f;
	}
	else if ( speed > plannedSpeed)
	{
		if(isAirField)
		{
			if(!BusSimulator.GlobalScript.brakeState)
				speed -= Time.deltaTime*2;
			else
			{
				speed -= Time.deltaTime*4;
			}
		}
		else
		{
			speed -= Time.deltaTime * 2.0f;
		}
	}
	// Floors reverse speed at -3, then snaps to the target when within 0.1 so it does not
	// oscillate around it.
	speed = Mathf.Max(speed, -3);
	if(Mathf.Abs(speed-plannedSpeed)<0.1f)
	{
		speed = plannedSpeed;
	}

	
	Vector3 velo = transform.rigidbody.velocity;
	
	// In FixedUpdate, deltaTime is the fixed step, so steer is in degrees per second; steer 2
	// turns the heading 2 degrees each second.
	dir = Quaternion.Euler(0, steer*Time.deltaTime, 0) * dir;
	velo = dir.normalized;
	velo.y = height;
	// height tilts the direction before scaling; heading (0,0,1) with height 1 climbs at 45
	// degrees, and speed 12 gives a velocity magnitude of 120.
	velo = velo.normalized * speed;
	
	
	transform.rigidbody.velocity = velo * 10;
	if(transform.rigidbody.velocity != Vector3.zero)
		{
		// When reversing, velocity points backward, so forward is set against it to keep the nose
		// ahead.
		if(speed>0){
			transform.forward = transform.rigidbody.velocity;
		}
		else{
			transform.forward = -transform.rigidbody.velocity;
		}
	}
	}
	
	}

	public void SetupPlane()
	{
		steerMsgShowed = false;
		transform.rigidbody.velocity = Vector3.zero;
		transform.rigidbody.angularVelocity = Vector3.zero;
		isAirField = true;
		isTakeOff = false;
		gearLevel = 0;
		steer = 0;
		isOpendWheel = true;
	}
	
	// EventHandler's brake button: held, the plane brakes and then reverses on the runway.
	public void BrakeButtonPress(float value)
	{
		BusSimulator.GlobalScript.brakeState = true;
	}
	
	public void BrakeButtonPressReleased()
	{
		BusSimulator.GlobalScript.brakeState = false;
	}
	
	void Calculate()
	{
		// Forward speed
		Vector3 vel = transform.InverseTransformDirection(rigidbody.velocity);
		// Local z velocity clamped at 0, so reversing reads as 0.
		ForwardSpeed = Mathf.Max(0,vel.z);	
	}
		
	void LateUpdate()
	{
		// Adjust the visual banking for the mesh only
		if(isAirField)
		{
			return;
		}
		// Banks only in the air, with a roll of -steer times planeHorRotation; steer 2 at 2.5
		// gives -5 degrees.
		newRotation = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, -steer*planeHorRotation);
		transform.localEulerAngles = newRotation;
	}
	
	public bool sound_flag = true;
	void ReadKeybordInput()
	{
		// Clearing the targets first means steering and pitch return to 0 once input stops.
		// Keyboard pitch is inverted and works only above speed 9. Nonzero touch axes then
		// override the keyboard steering, and also the pitch above speed 9.
		plannedSteer = 0;
		plannedHeight = 0;
		if(BusSimulator.GlobalScript.gameState != BusSimulator.GlobalScript.GameState.InGame)
				return;
			if(Input.GetAxis("Horizontal")>0.1)plannedSteer = horSens;
			if(Input.GetAxis("Horizontal")<-0.1)plannedSteer = -horSens;
			if(Input.GetKeyUp("f"))
			{
			}
			if(speed >9)
			{
				if(Input.GetAxis("Vertical")>0.1)plannedHeight = -verSens;
				if(Input.GetAxis("Vertical")<-0.1)plannedHeight = verSens;
			}
		if(speed != 0)
		{
				if(ctrl.GetAxis("Horizontal") != 0 || ctrl.GetAxis("Vertical") != 0)
				{
					plannedSteer = horSens*ctrl.GetAxis("Horizontal");
					if(speed >9){
						if(ctrl.GetAxis("Vertical") != 0)
						{
						// On the airfield a negative, descending value is dropped to 0. In the
						// air, while steering by touch without vertical input, it decays by 1/80
						// per step, so 2 becomes 1.975.
						latestplannedHeight = -verSens*ctrl.GetAxis("Vertical");
						
						if(isAirField && latestplannedHeight < 0)//강하모드의 경우
						{
							plannedHeight = 0; 
						}
						else{
						plannedHeight = latestplannedHeight;
						}
						}
						else
						{
							if(isAirField)
							{
								latestplannedHeight = 0;
							}
							else{
							latestplannedHeight  -= latestplannedHeight/80;}
							plannedHeight = latestplannedHeight;
						}
					}
				}
		}
		
			
	}
	public float latestplannedHeight = 0;
	public static int[] groundSpeedLevel = {0,4,8,10,12,};
	public static int[] airSpeedLevel = {12,17,23,30,36,};
	
	void OnCollisionEnter(Collision collision)
	{
		if(!dead)
		{
			if(BusSimulator.GlobalScript.gameState == BusSimulator.GlobalScript.GameState.InGame)
			{
				
						// A wall tag is always fatal; any other collision is fatal only off the
						// airfield, and only when the object is not tagged altiWall.
						if(collision.gameObject.tag == "wall")
						{
							otherAudioSource.PlayOneShot(crashSound);
							Instantiate(FireParticle, gameObject.transform.position, Quaternion.identity);
							dead = true;
							StartCoroutine(AfterDeadParticle());
						}
						else
						{
							if(isAirField)
							{
								return;
							}
							if(collision.gameObject.tag == "altiWall")
							{
								return;
							}
						otherAudioSource.PlayOneShot(crashSound);
						Instantiate(FireParticle, gameObject.transform.position, Quaternion.identity);
						dead = true;
					StartCoroutine(AfterDeadParticle());
					}
				
			}
		}
	}
	public GameObject FireParticle;
	IEnumerator AfterDeadParticle()
	{
		// Waits 0.1 seconds of scaled time before reporting the failure.
		yield return new WaitForSeconds( 0.1f);
		GameObject.Find("GameManager").GetComponent<GameManager>().FailedBehaviour();
	}
	
	void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.tag =="portArea")
		{
			show_flag = true;
		}
	}
	private bool show_flag = false;
	private Vector3 accelerator;
	private Vector3 euler;
	float ShowTime;
	
	float ringtime;
}//class planecontroller
