/*
 * Pulses the renderer's alpha between 0 and 0.5 while isTrue is set, otherwise holds it at zero; a
 * Target-tagged collider leaving the trigger clears isTrue.
 */
using UnityEngine;

public class SimpleTransparent : MonoBehaviour {

	public bool isTrue;
	// Update is called once per frame
	void Update () {
		if(isTrue)
		{
		Color alphaColor = transform.renderer.material.color;
		alphaColor.a = Mathf.PingPong(Time.time/2, 0.5f);
		transform.renderer.material.color = alphaColor;
		}else{
			Color alphaColor = transform.renderer.material.color;
			alphaColor.a = 0.0f;
			transform.renderer.material.color = alphaColor;
		}
	}

	void OnTriggerExit(Collider col)
	{
		if(col.tag == "Target")
			isTrue = false;
	}
}
