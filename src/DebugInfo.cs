/*
 * Each frame overwrites debugText with the steering wheel's input, angle and pressed state, so
 * both references must be assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugInfo : MonoBehaviour {
	
	public Text debugText;
	
	public SteeringWheel steeringWheelController;
	
	
	void Update() {
		debugText.text = "Input value: " + steeringWheelController.GetInput() + 
							" Angle value: " + steeringWheelController.GetAngle() + 
							" Pressed: " + steeringWheelController.isPressed();
	}
}
