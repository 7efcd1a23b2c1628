// Stand-in for the NGUI interface library: the widgets hold what the scripts set, SpringPanel and
// TweenRotation do their work. Only the members the scripts call.
using System;
using UnityEngine;

public class UISlider : MonoBehaviour {
	public float value;
}

public class UIButton : MonoBehaviour {
	public string normalSprite;
}

public class UISprite : MonoBehaviour {
	public string spriteName;
}

public class UILabel : MonoBehaviour {
	public string text;
}

// Springs its object's localPosition to target, in real time so it runs while the game is
// paused, then disables itself.
public class SpringPanel : MonoBehaviour {
	public Vector3 target;
	public float strength = 10f;

	void Update () {
		Vector3 position = transform.localPosition;
		position += (target - position) * Math.Min(1f, strength * Engine.unscaledDeltaTime);
		if((target - position).magnitude < 1f)
		{
			position = target;
			enabled = false;
		}
		transform.localPosition = position;
	}
}

// Turns its object from the euler angles `from` to `to` over duration seconds, then disables itself.
public class TweenRotation : MonoBehaviour {
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	private float factor;

	public void ResetToBeginning () {
		factor = 0;
	}

	void Update () {
		factor = Math.Min(1f, factor + Time.deltaTime / duration);
		transform.localRotation = Quaternion.Euler(from + (to - from) * factor);
		if(factor >= 1f)
			enabled = false;
	}
}
