using UnityEngine;

/// <summary>
/// Counts boxes delivered into this zone and reports LevelSuccess when the count reaches targetNum.
/// </summary>
public class SimpleTransparent1 : MonoBehaviour {

	public bool isTrue;
	public int targetNum;
	private int boxNum;
	public Transform forklift;
	private bool targetCountFlag;
	public GameObject gameManager;
	private bool messageFlag;
	// Update is called once per frame
	void Update () {
		if(isTrue)
		{
			Color alphaColor = transform.renderer.material.color;
			alphaColor.a = Mathf.PingPong(Time.time/2, 0.5f);
			transform.renderer.material.color = alphaColor;
		}
		else
		{
			Color alphaColor = transform.renderer.material.color;
			alphaColor.a = 0.0f;
			transform.renderer.material.color = alphaColor;
		}

		// A box counts only once the forklift is more than 10 units away, which suggests it has
		// been dropped.
		if(targetCountFlag && Vector3.Magnitude(transform.position - forklift.position) > 10)
		{
			boxNum++;
			Debug.Log("Box Num = " + boxNum.ToString());
			targetCountFlag = false;
		}
		// messageFlag makes sure LevelSuccess is sent only once. If the count goes past targetNum,
		// it is never sent.
		if(boxNum == targetNum && !messageFlag)
		{
			gameManager.SendMessage("LevelSuccess");
			messageFlag = true;
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Target")
			targetCountFlag = true;
	}

	void OnTriggerExit(Collider col)
	{
		if(col.tag == "Target")
		{
			// A box that had already been counted and is then taken out lowers the count. One
			// still pending is no longer counted.
			if(!targetCountFlag)
			{
				boxNum --;				
			}
			else
				targetCountFlag = false;
		}
	}
}
