using UnityEngine;

public class PlaneDirectionController : MonoBehaviour {

	public GameObject AirplaneHandle;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The airplane handle is shown only while the game state is InGame, and is checked every
		// frame.
		if(BusSimulator.GlobalScript.gameState == BusSimulator.GlobalScript.GameState.InGame){
			AirplaneHandle.SetActive(true);
		}else{
			AirplaneHandle.SetActive(false);
		}
	}
}
