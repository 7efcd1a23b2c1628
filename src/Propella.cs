using UnityEngine;

public class Propella : MonoBehaviour {
	
	private Transform myTrans;
	
	// Use this for initialization
	void Start () {
		myTrans = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Turns by 18 degrees each frame, so the spin speed depends on frame rate.
		myTrans.localEulerAngles = new Vector3(myTrans.localEulerAngles.x, myTrans.localEulerAngles.y, myTrans.localEulerAngles.z - 18);
	}
}
