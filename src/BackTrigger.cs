/*
 * Copies whether a collider tagged Player is inside this trigger into the linked RingSign's
 * backTriggerFlag.
 */
using UnityEngine;

public class BackTrigger : MonoBehaviour {
	public RingSign ringSign;
	
	void OnTriggerEnter (Collider col)
	{
		if (col.tag == "Player")
		{
			ringSign.backTriggerFlag = true;
		}
	}
	
	void OnTriggerExit (Collider col)
	{
		if (col.tag == "Player")
		{
			ringSign.backTriggerFlag = false;
		}
		
	}
}
