/*
 * Tells GameManager that the attempt failed on ground contact: with level4Flag, once for each
 * contact where this object's Body collider touches a ground-tagged collider; otherwise only when
 * isGrass is set and the other collider is tagged ground.
 */
using UnityEngine;

public class TargetBehaviour : MonoBehaviour {

	public bool isGrass;
	public bool level4Flag;
	int contactLength;

	void OnCollisionEnter(Collision col)
	{
		Debug.Log(col.collider.name);
		if(level4Flag){
			
			contactLength = col.contacts.Length;
			for(int i = 0; i < contactLength; i++ ){
				if(level4Flag && col.contacts[i].thisCollider.name == "Body" &&
				col.contacts[i].otherCollider.tag == "ground")
				{
					GameObject.Find("GameManager").SendMessage("FailedBehaviour");
					Debug.Log("++++++++++++++");
				}
			}
		}else{
			if(col.collider.tag == "ground" && isGrass){
				GameObject.Find("GameManager").SendMessage("FailedBehaviour");
				Debug.Log("++++++++++++++");
			}
		}
	}
}
