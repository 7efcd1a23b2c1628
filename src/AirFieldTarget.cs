/*
 * Pulses the indicator's material alpha and finishes the level when the plane stops inside this
 * trigger on the airfield. The landing check reads PlaneController's shared flags, so success
 * needs AirplaneField to report the airfield and the gear slider to be at or below its takeoff
 * threshold. successPassFlag lets LevelSuccess fire once, and after that the indicator stays
 * hidden and pulsing stays off.
 */
using UnityEngine;

public class AirFieldTarget : MonoBehaviour {
	
	public GameObject indicator;
	public bool signing;
	
	private bool signEnabled = true; 
	private bool isTriggerInFlag;
	private GameObject gameManager;
	public float colorDumping = 2.0f;
	public float currentAlpha;
	private bool successPassFlag;
	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find("GameManager");
		Color alphaColor = indicator.renderer.material.color;
		alphaColor.a = currentAlpha;
		indicator.renderer.material.color = alphaColor;
	}

	// Update is called once per frame
	void Update () {
		if(PlaneController.isAirField && ! PlaneController.isTakeOff && isTriggerInFlag &&!successPassFlag)
		{
			successPassFlag = true;
			gameManager.GetComponent<GameManager>().LevelSuccess();
			Color alphaColor1 = indicator.renderer.material.color;
			alphaColor1.a = 0f;
			indicator.renderer.material.color =alphaColor1;
			// Signing goes off too, so the check below does not turn the pulsing back on.
			signEnabled = false;
			signing = false;
		}
		if(signEnabled)
		{
			Color alphaColor = indicator.renderer.material.color;
			// PingPong bounces the alpha between 0 and 1; with colorDumping 2 at Time.time 0.75
			// the alpha is 0.5.
			alphaColor.a = Mathf.PingPong(Time.time*colorDumping,1);
			indicator.renderer.material.color = alphaColor;
		}
		if(signing != signEnabled)
		{
			signEnabled = signing;
			if(!signEnabled)
			{
				Color alphaColor = indicator.renderer.material.color;
				alphaColor.a = 0f;
				indicator.renderer.material.color = alphaColor;
			}
		}
	}
	
	void OnTriggerEnter (Collider col)
	{
		if(col.tag == "AirPlane")
		{
			isTriggerInFlag = true;
		}
	}
	
	void OnTriggerExit (Collider col)
	{
		if(col.tag == "AirPlane")
		{
			isTriggerInFlag = false;
		}
	}
}
