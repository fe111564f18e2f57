/*
 * Installs an add-on mesh when its part is selected. The first selection instantiates tuningPart
 * at mountPoint under chassis and registers its meshes with the car for deformation; later
 * selections only reactivate that copy. Each show repaints untextured renderers with the current
 * car material and color. TuningController also calls PaintPart by message after every color
 * change.
 */
using UnityEngine;

public class ReplaceablePart : MonoBehaviour {
	
	public Transform tuningPart;
	public Transform mountPoint;
	public Transform chassis;
	public ColorSetting colorSetting;
	
	Transform installedPart, car;
	
	void OnEnable() {
		// The car is taken to be three levels up the hierarchy; SetDeformation sends its messages
		// there.
		car = transform.parent.parent.parent;
	}
	
	void OnBtnPart(bool selected) {
		if(selected == true) {
			ShowTuningPart();
		} else {
			HideTuningPart();
		}
	}
	
	void HideTuningPart() {
		if(installedPart != null) {
			installedPart.gameObject.SetActive(false);
		}
	}
	
	void ShowTuningPart() {
		if(tuningPart) {
			if(installedPart != null) {
				installedPart.gameObject.SetActive(true);
			} else {
				installedPart = Instantiate(tuningPart, mountPoint.position, mountPoint.rotation) as Transform;
				installedPart.SetParent(chassis);
				// Only the root and its direct children get layer 9; deeper descendants keep their
				// layer.
				installedPart.gameObject.layer = 9;
				if(installedPart.transform.childCount > 0) {
					foreach(Transform item in installedPart) {
						item.gameObject.layer = 9;
					}
				}
				SetDeformation(installedPart);
			}
			PaintPart();
		}
	}
	
	void PaintPart() {
		if(installedPart != null) {
			Renderer installedPartRenderer = null;
			try {
				installedPartRenderer = installedPart.renderer;
			} catch {
				
			}
			// Renderers that have a main texture keep their own material; only untextured ones
			// take the car paint.
			if(installedPartRenderer && installedPartRenderer.material.mainTexture == null) {
				installedPartRenderer.material = colorSetting.carMaterial;
				installedPartRenderer.material.SetColor("_Color", colorSetting.carColor);
			}
			foreach(Transform item in installedPart) {
				
				Renderer itemRenderer = null;
				try {
					itemRenderer = item.renderer;
				} catch {
				}
				if(itemRenderer && itemRenderer.material.mainTexture == null) {
					itemRenderer.material = colorSetting.carMaterial;
					itemRenderer.material.SetColor("_Color", colorSetting.carColor);
				}			
			}
		}
	}
	
	void SetDeformation(Transform part) {
		if(part.GetComponent<MeshFilter>()) {
			// DontRequireReceiver lets this run on a car with no SetDeformMeshes handler without
			// Unity logging an error.
			car.SendMessage("SetDeformMeshes", part.GetComponent<MeshFilter>(), SendMessageOptions.DontRequireReceiver);
		}
		if(part.transform.childCount > 0) {
			foreach(Transform item in part) {
				if(item.GetComponent<MeshFilter>()) {
					car.SendMessage("SetDeformMeshes", item.GetComponent<MeshFilter>(), SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
