/*
 * Tweens this object between 0 and -6 degrees about X. At first only the slide press works. Each
 * tween clears its own flag, and a coroutine arms the opposite button 2 seconds later, so presses
 * must alternate and repeating one button does nothing.
 */
using UnityEngine;
using System.Collections;

public class ForkArmRotation : MonoBehaviour {
	public float armRotation;
	private bool normalFlag = false;
	private bool slideFlag = false;
	
	// Use this for initialization
	void Start () {
		slideFlag = true;
		normalFlag = false;
	}
	
	public void normalButtonPress()
	{
		if(normalFlag){
			transform.GetComponent<TweenRotation>().to = new Vector3(0,0,0);
			transform.GetComponent<TweenRotation>().from = new Vector3(-6f,0,0);
			// Restarts the tween from its new from value before it is enabled.
			transform.GetComponent<TweenRotation>().ResetToBeginning();
			transform.GetComponent<TweenRotation>().enabled =true;
			normalFlag = false;
			StartCoroutine(setSlideFlag());
		}
	}
	
	public void slideButtonPress()
	{
		if(slideFlag){
				transform.GetComponent<TweenRotation>().from = new Vector3(0,0,0);
				transform.GetComponent<TweenRotation>().to = new Vector3(-6f,0,0);
			transform.GetComponent<TweenRotation>().ResetToBeginning();
			transform.GetComponent<TweenRotation>().enabled =true;
			slideFlag = false;
			StartCoroutine(setNormalFlag());
		}
	}
	
	IEnumerator setSlideFlag()
	{
		yield return new WaitForSeconds(2);
		slideFlag = true;
	}
	
	IEnumerator setNormalFlag()
	{
		yield return new WaitForSeconds(2);
		normalFlag = true;
	}
}
