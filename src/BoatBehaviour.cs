/*
 * Entering any trigger turns gravity off and then either reports failure, if the boat is tilted
 * over 45 degrees from the water's up, or starts the parent's FloatScript; leaving Water restores
 * gravity and stops floating.
 */
using UnityEngine;

public class BoatBehaviour : MonoBehaviour {
	public Transform water;
	
	void OnTriggerExit (Collider col)
	{
		if (col.name == "Water")
		{
			gameObject.GetComponent<Rigidbody>().useGravity = true;
			transform.parent.GetComponent<FloatScript>().enabled = false;
		}
	}
	
	void OnTriggerEnter (Collider col)
	{
		gameObject.GetComponent<Rigidbody>().useGravity = false;
		if(Vector3.Angle(transform.up, water.up) > 45)
		{
			GameObject.Find("GameManager").SendMessage("FailedBehaviour");
		}
		else
		{
			transform.parent.GetComponent<FloatScript>().enabled = true;
		}
	}
}
