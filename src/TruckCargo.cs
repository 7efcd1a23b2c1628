/*
 * Sends FailedBehaviour to GameManager whenever the cargo collides with anything tagged ground.
 */
using UnityEngine;

public class TruckCargo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnCollisionEnter(Collision col)
	{
		if(col.collider.tag == "ground")
		{
			GameObject.Find("GameManager").SendMessage("FailedBehaviour");
			Debug.Log("++++++++++++++");
		}
	}
}
