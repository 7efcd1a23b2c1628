/*
 * Raises and lowers a two-stage fork. Going up, this arm climbs to thirdState before the child arm
 * moves; going down, the child arm drops to childFirstState before this arm moves. The buttons set
 * upFlag and downFlag, Update moves an arm 0.2 units per second while a flag holds, and heightRate
 * shows the fraction of total travel.
 */
using UnityEngine;

public class ForkArmBehaviour : MonoBehaviour {
	public int currentArmState = 0;
	public Transform childArm;
	public float firstState;
	public float secondState;
	public float thirdState;
	public float childFirstState;
	public float childSecondState;
	public float childThirdState;
	
	public bool upFlag;
	public bool downFlag;
	
	private float childArmBumpState;
	private float bumpState;
	public UISlider heightRate;
	
	private float length;
	private float currentLength;
	// Use this for initialization
	void Start () {
		bumpState = transform.localPosition.y;
		childArmBumpState = childArm.localPosition.y;
		upFlag = false;
		downFlag = false;
		// Total travel; with firstState 0, thirdState 1, childFirstState 0 and childThirdState 1
		// it is 2.
		length = (thirdState+childThirdState) - (firstState+childFirstState);
	}
	
	// Update is called once per frame
	void Update () {
		// With that travel, this arm at 1 and the child at 0.5 give a slider value of 0.75.
		currentLength = (bumpState+childArmBumpState) - (firstState + childFirstState);
		heightRate.value = currentLength/length;
		if(upFlag)
		{
			bumpState += Time.deltaTime/5;
			if(bumpState >= thirdState)
			{
				bumpState = thirdState;
			}
			if(bumpState >= thirdState)
			{
				if(childArmBumpState >= childThirdState)
					return;
				childArm.localPosition = new Vector3(childArm.localPosition.x,childArm.localPosition.y + Time.deltaTime/5,childArm.localPosition.z);
				childArmBumpState = childArm.localPosition.y;
			}
			else
			{
				transform.localPosition = new Vector3(transform.localPosition.x,bumpState,transform.localPosition.z);
			}
		}
		if(downFlag)
		{
			childArmBumpState -= Time.deltaTime/5;
			if(childArmBumpState <= childFirstState)
			{
				childArmBumpState = childFirstState;
			}
			if(childArmBumpState <= childFirstState)
			{
				// The same early return stops all motion once both arms are at their lowest.
				if(bumpState <= firstState)
					return;
				transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y - Time.deltaTime/5,transform.localPosition.z);
				bumpState = transform.localPosition.y;
			}
			else
			{
				childArm.localPosition = new Vector3(childArm.localPosition.x,childArmBumpState,childArm.localPosition.z);
			}
			}
	}
	
	public void UpwardButtonPress()
	{
		upFlag = true;
	}
	
	public void UpwardButtonRelease()
	{
		upFlag = false;
	}
	
	public void BackwardButtonPress()
	{
		downFlag = true;
	}
	
	public void BaclwardButtonRelease()
	{
		downFlag = false;
	}
}
