/*
 * Relays UI button events to EventReceiveObj by SendMessage, and PlaneController receives the
 * brake messages. With DontRequireReceiver, a message that has no handler is ignored and raises no
 * error.
 */
using UnityEngine;

public class EventHandler : MonoBehaviour {
	public GameObject EventReceiveObj;
	public UIButton gearButton;
	private bool gearState =false;
	// Use this for initialization
	void Start () {
		
	}

	public void ForwardButtonPress()
	{
		EventReceiveObj.SendMessage("ForwardButtonPress",1.0f,SendMessageOptions.DontRequireReceiver);
	}
	
	public void ForwardButtonReleased()
	{
		EventReceiveObj.SendMessage("ForwardButtonPressReleased",0,SendMessageOptions.DontRequireReceiver);
	}
	
	public void BrakeButtonPress()
	{
		EventReceiveObj.SendMessage("BrakeButtonPress",-1.0f,SendMessageOptions.DontRequireReceiver);
	}
	
	public void BrakeButtonReleased()
	{
		EventReceiveObj.SendMessage("BrakeButtonPressReleased",0,SendMessageOptions.DontRequireReceiver);
	}
	
	public void GearButtonPress()
	{
		// The gear button toggles between two states, swapping its sprite and sending true or
		// false to match.
		if(gearState == false){
			gearState = true;
			gearButton.normalSprite = "M_2";
			EventReceiveObj.SendMessage("GearChange",true,SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			gearState = false;
			gearButton.normalSprite = "M_1";
			EventReceiveObj.SendMessage("GearChange",false,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void CameraButtonPress()
	{
		// This one is sent with default options, so a receiver without a CameraChange method logs
		// an error.
		EventReceiveObj.SendMessage("CameraChange");
	}
}
