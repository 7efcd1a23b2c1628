/*
 * Keeps the linked RingSign's front flag true only while a Player-tagged collider is inside this
 * trigger.
 */
using UnityEngine;

public class FrontTrigger : MonoBehaviour {

	public RingSign ringSign;

	void OnTriggerEnter(Collider col){
		Debug.Log(col.tag);
		if(col.tag == "Player")
			ringSign.frontTriggerFlag = true;
	}

	void OnTriggerExit(Collider col){
		if(col.tag == "Player")
			ringSign.frontTriggerFlag = false;
	}
}
