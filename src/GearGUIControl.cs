/*
 * Turns the slider value into PlaneController's gearLevel in bands 0.2 wide, and sets isTakeOff
 * above 0.1; for example, 0.5 gives gear 2 and a ground speed of 8.
 */
using UnityEngine;

public class GearGUIControl : MonoBehaviour {
	private UISlider slider;
	// Use this for initialization
	void Start () {
		slider = gameObject.GetComponent<UISlider>();
	}
	
	// Update is called once per frame
	void Update () {
		// A value of exactly 0 matches no branch, so gearLevel keeps its previous value.
		if(slider.value > 0.8f)
		{
			PlaneController.gearLevel = 4;
		}
		else if(slider.value > 0.6f && slider.value <= 0.8f)
		{
			PlaneController.gearLevel = 3;
		}
		else if(slider.value > 0.4f && slider.value<= 0.6f)
		{
			PlaneController.gearLevel = 2;
		}
		else if(slider.value>0.2f && slider.value <= 0.4f)
		{
			PlaneController.gearLevel = 1;
		}
		else if(slider.value >0 && slider.value <=0.2f)
		{
			PlaneController.gearLevel = 0;
		}
		if(slider.value>0.1f)//어느정도 이상 가속 하면 이륙안전
		{
			PlaneController.isTakeOff = true;
		}
		else
		{
			PlaneController.isTakeOff = false;
		}
	}
}
