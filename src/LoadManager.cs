using UnityEngine;

public class LoadManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Raises the stored maximum level to the current one, so the highest level reached stays
		// unlocked.
		if(BusSimulator.GlobalScript.GetMaxLevelNo() < BusSimulator.GlobalScript.currentLevel)
		{
			BusSimulator.GlobalScript.SetMaxLevelNo(BusSimulator.GlobalScript.currentLevel);
		}
		Application.LoadLevel("Level" + BusSimulator.GlobalScript.currentLevel.ToString());
		Time.timeScale = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {

	}
}
