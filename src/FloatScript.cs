using UnityEngine;

public class FloatScript : MonoBehaviour {
	public float frequMin = 0.4f;
	public float frequMax = 0.9f;
	public float height = 0.000009f;
	private float randomInterval = 0;
	// Use this for initialization
	void Start () {
		// Each object bobs at its own random rate between the two bounds, so several objects do
		// not move in step.
		randomInterval = Random.Range(frequMin,frequMax);
	}
	
	// Update is called once per frame
	void Update () {
		// Offsets are added each frame, so height sets the rate of drift rather than a fixed
		// amplitude.
		transform.position = new Vector3(transform.position.x, transform.position.y + Mathf.Cos(Time.time * randomInterval) * height, transform.position.z);
	}
}
