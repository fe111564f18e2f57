/*
 * Selecting this part puts its material on materialModel; deselecting leaves that material in
 * place.
 */
using UnityEngine;

public class MaterialPart : MonoBehaviour {

	public Material material;
	public Transform materialModel;
	
	void OnBtnPart(bool selected) {
		if(selected == true) {
			materialModel.renderer.material = material;
		}
	}
}
