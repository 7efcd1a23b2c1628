// Stand-in for the on-screen touch stick: its axes are set by the host.
using System.Collections.Generic;
using UnityEngine;

public class TouchController : MonoBehaviour {
	public readonly Dictionary<string, float> axes = new Dictionary<string, float>();

	public float GetAxis(string axisName) {
		float value;
		return axes.TryGetValue(axisName, out value) ? value : 0;
	}
}
