/*
 * Once AllowMove has fetched the PassangerDirection object, each frame turns toward it and runs
 * forward at two units per second; until then the passenger stays still.
 */
using UnityEngine;



public class Passanger : MonoBehaviour {

	public bool findWayFlag;
	Transform moveTarget;

	// Update is called once per frame
	void Update () {
		if(findWayFlag){
			if(moveTarget != null){
				Quaternion targetRot = Quaternion.LookRotation(moveTarget.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, targetRot, Time.deltaTime * 2.0f);
				transform.LookAt(moveTarget);
				transform.Translate(Vector3.forward * Time.deltaTime * 2.0f);
				this.animation.CrossFade("Run");
			}
		}
	}

	public void AllowMove()
	{
		moveTarget = GameObject.Find("PassangerDirection").transform;
		findWayFlag = true;
	}

	void OnCollisionEnter(Collision col)
	{
		// Any collision, not only one at the target, hides the passenger.
		this.gameObject.SetActive(false);
	}
}
