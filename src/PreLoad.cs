using UnityEngine;
using System.Collections;

public class PreLoad : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Ad 0 shows first, and the Splash scene loads two seconds later.
		ConsoliAds.Instance.ShowAd(0);
		StartCoroutine(AfterStart());
	}
	
	IEnumerator AfterStart()
	{
		yield return new WaitForSeconds(2.0f);
		Application.LoadLevel("Splash");
	}

	// Update is called once per frame
	void Update () {

	}
}
