using UnityEngine;

/// <summary>
/// On-screen steering wheel turned by dragging the pointer around its centre; it turns back to 0 when released.
/// </summary>
public class SteeringWheel : MonoBehaviour {

	public float maximumSteeringAngle = 200f;
	public float wheelReleasedSpeed = 300f;		// degrees a second

	float wheelAngle, wheelPrevAngle;
	bool wheelBeingHeld;

	void Update() {
		if(Input.GetMouseButton(0)) {
			Vector3 dir = Input.mousePosition - transform.position;
			float pointerAngle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
			if(wheelBeingHeld) {
				// Dragging clockwise turns the wheel right, a positive angle.
				wheelAngle = Mathf.Clamp(wheelAngle + Mathf.DeltaAngle(pointerAngle, wheelPrevAngle), -maximumSteeringAngle, maximumSteeringAngle);
			}
			wheelPrevAngle = pointerAngle;
			wheelBeingHeld = true;
		} else {
			wheelBeingHeld = false;
			wheelAngle = Mathf.MoveTowards(wheelAngle, 0, wheelReleasedSpeed * Time.deltaTime);
		}
		transform.localRotation = Quaternion.Euler(0, 0, -wheelAngle);
	}

	public float GetInput() {
		return wheelAngle / maximumSteeringAngle;
	}

	public float GetAngle() {
		return wheelAngle;
	}

	public bool isPressed() {
		return wheelBeingHeld;
	}
}
