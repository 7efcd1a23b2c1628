/*
 * Forces the current level to 4 on start; a collision with an object named Collider links the
 * joint to the target rigidbody.
 */
using UnityEngine;

public class SimpleFollowObject : MonoBehaviour {

	public CharacterJoint characterJoint;
	public Rigidbody targetRigidbody;

	void Start()
	{
		BusSimulator.GlobalScript.currentLevel = 4;
	}

	void OnCollisionEnter(Collision col){
		Debug.Log(col.collider.gameObject.name);
		if(col.collider.name == "Collider")
		{			
			characterJoint.connectedBody = targetRigidbody;	
		}
	}
}
