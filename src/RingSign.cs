/*
 * Marks a stopping spot: while the truck is in a front or back trigger, faces within 10 degrees of
 * this sign and is nearly stopped, the last target reports level success and the others hand over
 * to NextTarget. Meanwhile the indicator's alpha pulses while enabled and is zeroed when signing
 * turns off.
 */
using UnityEngine;

public class RingSign : MonoBehaviour {


	public GameObject indicator;
	public bool signing;
	public float colorDumping = 2.0f;

	public bool frontTriggerFlag;
	public bool backTriggerFlag;

	private Transform bus;
	private bool successPassFlag;
	private GameObject gameManager;
	private bool signEnabled = true;

	public float currentAlpha;
	float param;
	float velParam;

	public bool lastTarget;
	public GameObject NextTarget;

	void Start () {
		bus = GameObject.Find("Truck").transform;
		gameManager = GameObject.Find("GameManager");
		Color alphaColor = indicator.renderer.material.color;
		alphaColor.a = currentAlpha;
		indicator.renderer.material.color = alphaColor;
	}
	
	// Update is called once per frame
	void Update () {

		if(frontTriggerFlag || backTriggerFlag)
		{
			//rotation check
			if(!successPassFlag &&  Mathf.Abs(Vector3.Angle(this.gameObject.transform.forward, bus.forward)) < 10.0f)
			{
				//stop check
				if(bus.gameObject.rigidbody.velocity.magnitude < 0.1f)
				{
					if(lastTarget)
					{
						Debug.Log("Suceces");
						// Setting this keeps later frames from repeating the success call.
						successPassFlag = true;
						gameManager.GetComponent<GameManager>().LevelSuccess();
						Color alphaColor = indicator.renderer.material.color;
						alphaColor.a = 0;
						indicator.renderer.material.color = alphaColor;
						signEnabled = false;
						signing = false;
					}
					else
					{
						NextTarget.SetActive(true);
						this.gameObject.SetActive(false);
						// On level 9, moving past a non-final target also sets the FollowTruck
						// joint's break force to zero.
						if(BusSimulator.GlobalScript.currentLevel == 9)
						{
							GameObject.Find("FollowTruck").GetComponent<CharacterJoint>().breakForce = 0;
						}
					}
				}
			}
		}

		if(signEnabled)
		{
			Color alphaColor = indicator.renderer.material.color;
			// With colorDumping 2, alpha climbs from 0 to 1 in half a second and falls back in the
			// next half.
			alphaColor.a = Mathf.PingPong(Time.time * colorDumping, 1.0f);
			indicator.renderer.material.color = alphaColor;				
		}

		// Copies outside changes of signing into signEnabled, zeroing the alpha when it turns off.
		if(signing != signEnabled)
		{
			signEnabled = signing;
			if(!signEnabled)
			{
				Color alphaColor = indicator.renderer.material.color;
				alphaColor.a = 0;
				indicator.renderer.material.color = alphaColor;				
			}
		}
	}

}
