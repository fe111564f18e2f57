/*
 * Moves geometry when its part is selected. In the garage, it sets the wheels and the car from
 * heights cached in Awake; elsewhere, it shifts carParts down by wheelDeltaPosY. Deselection
 * changes nothing.
 */
using UnityEngine;

public class LengthSetting : MonoBehaviour {

	public float wheelDeltaPosY;
	public Transform[] wheels;
	
	float carPosY, wheelPosY;
	
	public Transform car;
	public bool isGarage;
	public Transform[] carParts;
	
	void Awake() {
	
		car = transform.parent.parent.parent;
		if(wheels.Length > 0) {
			// With no wheels assigned, wheelPosY stays 0.
			wheelPosY = wheels[0].localPosition.y;
		}
		carPosY = car.localPosition.y;
	}
	
	void OnBtnPart(bool selected) {
	
		if(isGarage == true) {
		
			if(selected == true) {
				foreach(Transform item in wheels) {
					item.localPosition = new Vector3(item.localPosition.x, wheelPosY + wheelDeltaPosY, item.localPosition.z);
				}
				var w = Mathf.Abs(wheelDeltaPosY * 0.5f);
				// With wheelDeltaPosY 0.1, the wheels go to cached Y + 0.1 and the car to carPosY
				// − 0.15; with −0.1, the car ends at carPosY + 0.05.
				car.localPosition = new Vector3(car.localPosition.x, carPosY - wheelDeltaPosY - w, car.localPosition.z);
			}
		} else {
			if(selected == true) {
				if(carParts.Length > 0) {
					foreach(Transform item in carParts) {
						var newPos = item.localPosition;
						newPos.y -= wheelDeltaPosY;
						item.localPosition = newPos;
					}
				}
			}
		}
	}
}
